/*
 * Handles the client's survival-mode messages. The send methods use the same lock, waiting-UI and
 * send pattern as the other protocol files. The receive methods parse replies into shared objects
 * held by survivalMgr: playInfo, rankInfo, selectPlayerInfo, selectOrderInfo, lineupInfo,
 * prevRankInfo and the remaining-reward list. Most replies begin with a result and a season-state
 * byte, which is passed to SetStatusType before anything else is parsed. The result's width
 * differs between messages: four bytes for the team, player, batter and lineup replies, one byte
 * for join, restart and premium goods. Each reader must match the server's layout exactly.
 */
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// Requests the full survival status. The request has no body.
		/// </summary>
		public static Result	OnSend_R_SURVIVAL_INFO()
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_SURVIVAL_INFO ) ) return Result.Locked;

			WaitingUI.Active( true, true, null );

			PacketWriter	writer	= netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_INFO, PACKET_ENCRYPT_TYPE.pET_NONE );
			return writer.SendPacketEx( false ) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Parses the status reply. The reply carries no result field, so this always returns OK
		/// after filling playInfo, rankInfo and the two victory-reward entries.
		/// </summary>
		public static Result	OnRecv_A_SURVIVAL_INFO( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_SURVIVAL_INFO );
			WaitingUI.Active( false, true, null );

			Survival.PlayInfo		lpPlayInfo	= survivalMgr.playInfo;
			lpPlayInfo.season	= reader.ReadInt32();		// 현재 시즌번호
			lpPlayInfo.teamID	= reader.ReadByte();		// 팀 ID
			byte lbySeasonState = reader.ReadByte();		// 시즌 상태
			survivalMgr.SetStatusType(lbySeasonState);

			byte lbyHasStarReward		= reader.ReadByte();// 시즌 승리 베이직 보상 가능여부
			byte lbyStarRewardEnabled	= reader.ReadByte();// 시즌 승리 베이직 보상 사용가능여부(TCash상품)
			byte lbyPresentWinStar		= reader.ReadByte();// 지금까지의 승리 개수(클라에서 계산된 udrLocalVar)
			lpPlayInfo.playCount = reader.ReadByte();		// 플레이 회수(1~3)

			// 승점 정보
			Survival.RankInfo		lpRankInfo	= survivalMgr.rankInfo;
			// rankInfo is cleared before its counts are set and rankers appended, so it reflects
			// only this reply.
			lpRankInfo.Clear();
			lpRankInfo.winCount	= reader.ReadInt32();			// 승리 점수
			lpRankInfo.drawCount = reader.ReadInt32();			// 무승부 점수
			lpRankInfo.loseCount = reader.ReadInt32();			// 패배 점수
			lpRankInfo.bestWinCount = reader.ReadInt32();		// 최고승점
			lpRankInfo.rank = reader.ReadInt32();				// 등수

			// 승리 보상
			int lVictoryBasicRewardID		= SurvivalDefineTBL.GetData(SurvivalDefineData.BasicReward_Type);
			int lVictorySpecialRewardID	= reader.ReadInt32();
			
			// Any nonzero byte enables the special reward. For example, 1 or 2 gives true and 0
			// gives false.
			bool lIsUseSpecial			= 0 < lbyHasStarReward;
			// The basic entry always passes true in the second argument and the
			// star-reward-enabled byte in the third. The special entry passes lIsUseSpecial and
			// the current win-star count instead.
			Survival.VicRewardInfo	lRewardBasicInfo = new Survival.VicRewardInfo(lVictoryBasicRewardID, true, lbyStarRewardEnabled, 0, 0);
			Survival.VicRewardInfo	lRewardSpecialInfo = new Survival.VicRewardInfo(lVictorySpecialRewardID, lIsUseSpecial, lbyPresentWinStar, 0, 0);
			survivalMgr.SetVicBasicRewardInfo(lRewardBasicInfo);
			survivalMgr.SetVicPremiumRewardInfo(lRewardSpecialInfo);

			lpPlayInfo.matchType			= reader.ReadByte();			// 매칭 방식(0:리그, 1: 토너먼트)
			lpPlayInfo.maxRestartCount		= reader.ReadInt32();			// 리스타트 횟수
			lpPlayInfo.restartCostType		= reader.ReadByte();			// 리스타트 비용 타입
			lpPlayInfo.restartCostValue		= reader.ReadInt32();			// 리스타트 비용 값
			int ldwLeagueEndTime			= reader.ReadInt32();			// 리그 종료 시간
			int ldwTournamentEndTime		= reader.ReadInt32();			// 토너먼트 종료 시간
			int ldwSeasonEndTime			= reader.ReadInt32();			// 시즌 종료 시간
			lpPlayInfo.sleepModeTime		= reader.ReadInt32();			// 슬립모드 기준시간(milisecon)

			// Only the league and season end times are passed here. The tournament end time is
			// read so the reader can move on to the fields after it.
			lpPlayInfo.SetEventTime( ldwLeagueEndTime, ldwSeasonEndTime );		// 이벤트 시간 등록

			byte	lbyRankerCount	= reader.ReadByte();
			// The byte loop counter matches the byte-sized ranker count, so up to 255 rankers are
			// read.
			for( byte ii = 0; ii < lbyRankerCount; ii++ )
			{
				Survival.RankerInfo		lstRanker = new Survival.RankerInfo();
				lstRanker.rank		= reader.ReadInt32();		// 순위
				lstRanker.winCount	= reader.ReadInt32();		// 승리수
				lstRanker.teamName	= reader.ReadString();		// 팀 이름
				lstRanker.teamID	= reader.ReadByte();		// 팀ID

				lpRankInfo.AddRanker( lstRanker );
			}

			return Result.OK;
		}

		/// <summary>
		/// Starts the team-select step. The request has no body.
		/// </summary>
		public static Result OnSend_R_SURVIVAL_TEAMSELECT_START()
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_SURVIVAL_TEAMSELECT_START))
				return Result.Locked;

			WaitingUI.Active(true,true,null);

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_TEAMSELECT_START, PACKET_ENCRYPT_TYPE.pET_NONE );
			
			return writer.SendPacketEx(false)?Result.OK:Result.Failed;
		}
		/// <summary>
		/// The reply carries a four-byte result and the new season state.
		/// </summary>
		public static Result OnRecv_A_SURVIVAL_TEAMSELECT_START(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SURVIVAL_TEAMSELECT_START);
			WaitingUI.Active(false,true,null);

			int			result			= reader.ReadInt32();
			byte		lbySeasonState	= reader.ReadByte();			// 시즌 상태
			survivalMgr.SetStatusType(lbySeasonState);

			return new Result(result);
		}

		public static Result OnSend_R_SURVIVAL_TEAMSELECT_CHOICE( byte btTeamID)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_SURVIVAL_TEAMSELECT_CHOICE))
				return Result.Locked;

			WaitingUI.Active(true,true,null);

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_TEAMSELECT_CHOICE, PACKET_ENCRYPT_TYPE.pET_NONE );
			writer.Serialize(btTeamID);
			return writer.SendPacketEx(false)?Result.OK:Result.Failed;
		}
		/// <summary>
		/// Stores the chosen team ID in playInfo and updates the season state. Neither depends on
		/// the result value.
		/// </summary>
		public static Result OnRecv_A_SURVIVAL_TEAMSELECT_CHOICE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SURVIVAL_TEAMSELECT_CHOICE);
			WaitingUI.Active(false,true,null);

			int			result			= reader.ReadInt32();

			byte		lbySeasonState	= reader.ReadByte();			// 시즌 상태
			byte		lbySeasonTeamID	= reader.ReadByte();			// 팀 ID
			
			Survival.PlayInfo		lpPlayInfo	= survivalMgr.playInfo;
			
			lpPlayInfo.teamID	= lbySeasonTeamID;
			survivalMgr.SetStatusType(lbySeasonState);

			return new Result(result);
		}

		public static Result OnSend_R_SURVIVAL_PLAYERSELECT_START()
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_SURVIVAL_PLAYERSELECT_START))
				return Result.Locked;

			WaitingUI.Active(true,true,null);

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_PLAYERSELECT_START, PACKET_ENCRYPT_TYPE.pET_NONE );
			return writer.SendPacketEx(false)?Result.OK:Result.Failed;
		}
		/// <summary>
		/// Rebuilds the shared selectPlayerInfo from the reply. It is cleared first, then the step
		/// and the offered players are set.
		/// </summary>
		public static Result OnRecv_A_SURVIVAL_PLAYERSELECT_START(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SURVIVAL_PLAYERSELECT_START);
			WaitingUI.Active(false,true,null);

			int			result			= reader.ReadInt32();
			byte		lbySeasonState	= reader.ReadByte();			// 시즌 상태
			survivalMgr.SetStatusType(lbySeasonState);

			Survival.SelectPlayerInfo	lSelectPlayerInfo = survivalMgr.selectPlayerInfo;

			lSelectPlayerInfo.Clear();

			lSelectPlayerInfo.step = reader.ReadByte();		// 스텝 중에서 처음.

			byte lbyMaxIndex = reader.ReadByte();		// 최대 갯수

			for( byte ii = 0; ii < lbyMaxIndex; ii++ )
			{
				// The slot index is read only to move the reader to the next field. Players are
				// added in packet order.
				byte lbyIndex = reader.ReadByte();
				int lEnhanceItemUID = reader.ReadInt32();
				byte lbyUpgrade = reader.ReadByte();
				int liddwAbilityRandom = reader.ReadInt32();

				// Players are built from the item UID alone. Upgrade and ability values are
				// applied afterwards, and a null build drops that entry.
				PlayerBase	lPlayer = PlayerFactory.BuildNewCard(lEnhanceItemUID);
				if( null != lPlayer )
				{
					lPlayer.playerEnchant = lbyUpgrade;
					lPlayer.skillUID = liddwAbilityRandom;
					lSelectPlayerInfo.AddPlayer(lPlayer);
				}
			}

			return new Result(result);
		}

		public static Result OnSend_R_SURVIVAL_PLAYERSELECT_CHOICE( byte btSelectSlot )
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_SURVIVAL_PLAYERSELECT_CHOICE))
				return Result.Locked;

			// Unlike the other survival requests, this passes false as the second waiting-UI
			// argument.
			WaitingUI.Active(true,false,null);

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_PLAYERSELECT_CHOICE, PACKET_ENCRYPT_TYPE.pET_NONE );
			writer.Serialize(btSelectSlot);
			return writer.SendPacketEx(false)?Result.OK:Result.Failed;
		}
		/// <summary>
		/// Parses the same layout as the player-select start reply and replaces selectPlayerInfo in
		/// the same way.
		/// </summary>
		public static Result OnRecv_A_SURVIVAL_PLAYERSELECT_CHOICE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SURVIVAL_PLAYERSELECT_CHOICE);
			WaitingUI.Active(false,true,null);

			int	result			= reader.ReadInt32();
			byte		lbySeasonState	= reader.ReadByte();			// 시즌 상태
			survivalMgr.SetStatusType(lbySeasonState);

			Survival.SelectPlayerInfo	lSelectPlayerInfo = survivalMgr.selectPlayerInfo;

			lSelectPlayerInfo.Clear();

			lSelectPlayerInfo.step = reader.ReadByte();		// 스텝 중에서 처음.

			byte lbyMaxIndex = reader.ReadByte();		// 최대 갯수

			for( byte ii = 0; ii < lbyMaxIndex; ii++ )
			{
				byte lbyIndex = reader.ReadByte();
				int lEnhanceItemUID = reader.ReadInt32();
				byte lbyUpgrade = reader.ReadByte();
				int liddwAbilityRandom = reader.ReadInt32();

				PlayerBase	lPlayer = PlayerFactory.BuildNewCard(lEnhanceItemUID);
				if( null != lPlayer )
				{
					lPlayer.playerEnchant = lbyUpgrade;
					lPlayer.skillUID = liddwAbilityRandom;
					lSelectPlayerInfo.AddPlayer(lPlayer);
				}
			}

			return new Result(result);
		}

		public static Result OnSend_R_SURVIVAL_BATTER_SWAP_START()
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_SURVIVAL_BATTER_SWAP_START))
				return Result.Locked;

			WaitingUI.Active(true,true,null);

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_BATTER_SWAP_START, PACKET_ENCRYPT_TYPE.pET_NONE );
			return writer.SendPacketEx(false)?Result.OK:Result.Failed;
		}
		/// <summary>
		/// Rebuilds selectOrderInfo from the reply. Each entry carries a position, a lineup index,
		/// an item UID, an upgrade and an ability value.
		/// </summary>
		public static Result OnRecv_A_SURVIVAL_BATTER_SWAP_START(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SURVIVAL_BATTER_SWAP_START);
			WaitingUI.Active(false,true,null);

			int	result			= reader.ReadInt32();
			byte		lbySeasonState	= reader.ReadByte();			// 시즌 상태
			survivalMgr.SetStatusType(lbySeasonState);

			Survival.OrderLineupInfo	lSelectOrderInfo = survivalMgr.selectOrderInfo;
			lSelectOrderInfo.Clear();

			byte	lbyMaxIndex = reader.ReadByte();
			for( byte ii = 0; ii < lbyMaxIndex; ii++ )
			{
				byte lbyPosition = reader.ReadByte();
				byte lbyIndex = reader.ReadByte();
				int lEnhanceItemUID = reader.ReadInt32();
				byte lbyUpgrade = reader.ReadByte();
				int liddwAbilityRandom = reader.ReadInt32();

				PlayerBase	lPlayer = PlayerFactory.BuildNewCard(lEnhanceItemUID);
				if( null != lPlayer )
				{
					// The position and index go into the pitcher fields or the batter fields,
					// depending on the built card's isPitcher flag.
					if( lPlayer.isPitcher )
					{
						lPlayer.pitcherPosition = (PlayerPosition)lbyPosition;
						lPlayer.pitcherIndex = lbyIndex;
					}
					else
					{
						lPlayer.batterPosition = (PlayerPosition)lbyPosition;
						lPlayer.batterIndex = lbyIndex;
					}
					lPlayer.playerEnchant = lbyUpgrade;
					lPlayer.skillUID = liddwAbilityRandom;

					lSelectOrderInfo.Add( lbyIndex, (PlayerPosition)lbyPosition, lPlayer );
				}
			}

			return new Result(result);
		}

		/// <summary>
		/// Field order is destination ID, destination index, source ID, source index. The reply
		/// reads them back in the same order.
		/// </summary>
		public static Result OnSend_R_SURVIVAL_BATTER_SWAP(int nDestPlayerID, byte btDestLineupIndex, int nSrcPlayerID, byte btSrcLineupIndex)
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_SURVIVAL_BATTER_SWAP))
				return Result.Locked;

			WaitingUI.Active(true,true,null);

			PacketWriter	writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_BATTER_SWAP, PACKET_ENCRYPT_TYPE.pET_NONE );
			writer.Serialize(nDestPlayerID);
			writer.Serialize(btDestLineupIndex);
			writer.Serialize(nSrcPlayerID);
			writer.Serialize(btSrcLineupIndex);
			return writer.SendPacketEx(false)?Result.OK:Result.Failed;
		}

		/// <summary>
		/// This reply has no season-state byte. The swap is applied to selectOrderInfo by lineup
		/// index without checking the result, and the two player IDs are read but not used.
		/// </summary>
		public static Result OnRecv_A_SURVIVAL_BATTER_SWAP(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SURVIVAL_BATTER_SWAP);
			WaitingUI.Active(false,true,null);

			int result			= reader.ReadInt32();
			Survival.OrderLineupInfo	lSelectOrderInfo = survivalMgr.selectOrderInfo;

			int lnDestPlayerID = reader.ReadInt32();
			byte	lbyDestPlayerIndex = reader.ReadByte();

			int lnSrcPlayerID = reader.ReadInt32();
			byte	lbySrcPlayerIndex = reader.ReadByte();

			lSelectOrderInfo.Swap(lbySrcPlayerIndex, lbyDestPlayerIndex);
			
			return new Result(result);
		}

		public static Result OnSend_R_SURVIVAL_BATTER_SWAP_FINISH()
		{
			if(!Packet.Lock(PROTOCOL_TYPE.R_SURVIVAL_BATTER_SWAP_FINISH))
				return Result.Locked;

			WaitingUI.Active(true,true,null);

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_BATTER_SWAP_FINISH, PACKET_ENCRYPT_TYPE.pET_NONE );
			return writer.SendPacketEx(false)?Result.OK:Result.Failed;
		}
		/// <summary>
		/// Ends the batter-swap step. The reply carries only the result and the season state.
		/// </summary>
		public static Result OnRecv_A_SURVIVAL_BATTER_SWAP_FINISH(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SURVIVAL_BATTER_SWAP_FINISH);
			WaitingUI.Active(false,true,null);

			int			result			= reader.ReadInt32();
			byte		lbySeasonState	= reader.ReadByte();			// 시즌 상태
			survivalMgr.SetStatusType(lbySeasonState);

			return new Result(result);
		}

		// 라인업
		public static	Result	OnSend_R_SURVIVAL_LINEUP_INFO()
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_SURVIVAL_LINEUP_INFO ) ) return Result.Locked;

			WaitingUI.Active( true, true, null );

			PacketWriter	writer	= netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_LINEUP_INFO, PACKET_ENCRYPT_TYPE.pET_NONE );
			return writer.SendPacketEx( false ) ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Rebuilds lineupInfo using the same entry layout as the batter-swap start. Players are
		/// added without their index, which is stored only on the card.
		/// </summary>
		public static	Result	OnRecv_A_SURVIVAL_LINEUP_INFO( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_SURVIVAL_LINEUP_INFO );
			WaitingUI.Active( false, true, null );

			userBase.InitPrevExchange();

			int			result			= reader.ReadInt32();
			byte		lbySeasonState	= reader.ReadByte();			// 시즌 상태
			survivalMgr.SetStatusType(lbySeasonState);

			Survival.LineupInfo		lpLineupInfo	= survivalMgr.lineupInfo;
			lpLineupInfo.Clear();

			byte		lbyMaxIndex	= reader.ReadByte();
			for( byte ii = 0; ii < lbyMaxIndex; ii++ )
			{
				byte lbyPosition	= reader.ReadByte();
				byte lbyIndex		= reader.ReadByte();
				int lEnhanceItemUID		= reader.ReadInt32();
				byte lbyUpgrade			= reader.ReadByte();
				int liddwAbilityRandom	= reader.ReadInt32();

				PlayerBase	lPlayer = PlayerFactory.BuildNewCard(lEnhanceItemUID);
				if( null != lPlayer )
				{
					if( lPlayer.isPitcher )
					{
						lPlayer.pitcherPosition = (PlayerPosition)lbyPosition;
						lPlayer.pitcherIndex	= lbyIndex;
					}
					else
					{
						lPlayer.batterPosition = (PlayerPosition)lbyPosition;
						lPlayer.batterIndex = lbyIndex;
					}
					lPlayer.playerEnchant	= lbyUpgrade;
					lPlayer.skillUID		= liddwAbilityRandom;

					lpLineupInfo.Add(lPlayer);
				}
			}

			return new Result(result);
		}

		public static Result OnSend_R_SURVIVAL_JOIN()
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_SURVIVAL_JOIN ) ) return Result.Locked;

			WaitingUI.Active( true, true, null );

			PacketWriter	writer	= netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_JOIN, PACKET_ENCRYPT_TYPE.pET_NONE );
			return writer.SendPacketEx( false ) ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// The join reply is a single result byte, logged as a warning and returned.
		/// </summary>
		public static Result OnRecv_A_SURVIVAL_JOIN(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SURVIVAL_JOIN);
			WaitingUI.Active(false,true,null);

			byte		result			= reader.ReadByte();
			Debug.LogWarning( string.Format("A_SURVIVAL_JOIN {0}", result));

			return new Result(result);
		}

		/// <summary>
		/// Season-end event. It takes no lock and shows no waiting UI. It fills prevRankInfo, not
		/// the current rankInfo, and replaces the manager's remaining-reward list.
		/// </summary>
		public static Result OnRecv_E_SURVIVAL_SEASON_REWARD( PacketRead reader, out SurvivalEndInfo	endInfo )
		{
			userBase.InitPrevExchange();

			Survival.RankInfo		lpRankInfo	= survivalMgr.prevRankInfo;
			lpRankInfo.Clear();

			lpRankInfo.rank				= reader.ReadInt32();				// 순위
			lpRankInfo.bestWinCount		= reader.ReadInt32();				// 시즌 최고 승점

			byte	lbyRewardCount		= reader.ReadByte();
			for( byte ii = 0; ii < lbyRewardCount; ii++ )
			{
				Survival.RewardItemInfo	lstReward = new Survival.RewardItemInfo();

				lstReward.itemID		= reader.ReadInt32();
				lstReward.itemCount		= reader.ReadInt32();
				lpRankInfo.AddRankReward( lstReward );
			}

			// The remaining-reward list is cleared before the new entries are added, so it holds
			// only this event's rewards.
			survivalMgr.ClearRemainReward();
			byte	lbyRemainRewardCount = reader.ReadByte();
			for( byte ii = 0; ii < lbyRemainRewardCount; ii++ )
			{
				int	lRemainRewardID			= reader.ReadInt32();
				int	lRemainRewardCount		= reader.ReadInt32();
				survivalMgr.AddRemainReward(lRemainRewardID, lRemainRewardCount);
			}

			// endInfo is built from the manager's own prevRankInfo and remaining-reward list
			// rather than from separate values.
			endInfo			= new SurvivalEndInfo();
			endInfo.svRankInfo		= lpRankInfo;
			endInfo.lstRemainReward	= survivalMgr.lstRemainReward;


			return Result.OK;
		}

		public static	Result	OnSend_R_SURVIVAL_RESTART()
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_SURVIVAL_RESTART ) ) return Result.Locked;

			WaitingUI.Active( true, true, null );

			PacketWriter	writer	= netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_RESTART, PACKET_ENCRYPT_TYPE.pET_NONE );
			return writer.SendPacketEx( false ) ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Parses the restart reply: result, season state and play count, then cost and the user's
		/// point and cash totals.
		/// </summary>
		public static Result OnRecv_A_SURVIVAL_RESTART( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_SURVIVAL_RESTART );
			WaitingUI.Active( false, true, null );

			byte		result		= reader.ReadByte();
			Debug.LogWarning( string.Format("A_SURVIVAL_JOIN {0}", result));

			byte		lbySeasonState	= reader.ReadByte();			// 시즌 상태
			survivalMgr.SetStatusType(lbySeasonState);

			Survival.PlayInfo		lpPlayInfo	= survivalMgr.playInfo;
			lpPlayInfo.playCount = reader.ReadByte();			// 플레이 회수(1~3)

			// 비용
			int			lRestartCostType	= reader.ReadInt32();
			int			lRestartCostValue	= reader.ReadInt32();

			long		lMyPoint			= reader.ReadInt64();
			long		lMyCash				= reader.ReadInt64();
			
			userBase.InitPrevExchange();
			userBase.Point_Change(lMyPoint);
			userBase.Cash_Change(lMyCash);

			return new Result(result);
		}

		public static	Result	OnSend_R_SURVIVAL_PREMIUM_GOODS()
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_SURVIVAL_PREMIUM_GOODS ) ) return Result.Locked;

			WaitingUI.Active( true, true, null );

			PacketWriter	writer	= netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_PREMIUM_GOODS, PACKET_ENCRYPT_TYPE.pET_NONE );
			return writer.SendPacketEx( false ) ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// The goods fields are parsed and registered whatever the result byte holds.
		/// </summary>
		public static Result OnRecv_A_SURVIVAL_PREMIUM_GOODS( PacketRead reader, out GoodsData	data )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_SURVIVAL_PREMIUM_GOODS );
			WaitingUI.Active( false, true, null );

			byte		result		= reader.ReadByte();
			Debug.LogWarning( string.Format("OnRecv_A_SURVIVAL_PREMIUM_GOODS {0}", result));

			data = new GoodsData();

			data.goodsID			= reader.ReadInt32();
			data.btGoodsCategory	= reader.ReadByte();
			data.btBuyMethod		= reader.ReadByte();
			data.itemUID			= reader.ReadInt32();
			data.chargeID			= reader.ReadInt32();

			// Exactly three slots are always read. Only slots with a positive sale count are kept;
			// for example, sale counts 5, 0 and 2 keep two slots.
			for( byte ii = 0; ii < 3; ii++ )
			{
				GoodsSlotData	slotData = new GoodsSlotData();
				slotData.saleCount		= reader.ReadInt32();
				slotData.salePrice		= reader.ReadInt32();
				slotData.realPrice		= reader.ReadInt32();
				slotData.bonusItemUID	= reader.ReadInt32();
				slotData.bonusCount		= reader.ReadInt32();
				slotData.bonusMileage	= reader.ReadInt32();

				if( 0 < slotData.saleCount )
				{
					data.slotData.Add(slotData);
				}
			}

			goodsMgr.AddGoods(data);

			return new Result(result);
		}

		/// <summary>
		/// Claims the season win reward. The single byte sent selects the premium or the basic
		/// reward.
		/// </summary>
		public static	Result	OnSend_R_SURVIVAL_WIN_REWARD_RECV( byte IsPremium )
		{
			if( !Packet.Lock( PROTOCOL_TYPE.R_SURVIVAL_WIN_REWARD_RECV ) )
				return Result.Locked;

			WaitingUI.Active( true, true, null );

			PacketWriter	writer	= netMgr.PacketEx( PROTOCOL_TYPE.R_SURVIVAL_WIN_REWARD_RECV, PACKET_ENCRYPT_TYPE.pET_NONE );
			writer.Serialize( IsPremium );
			return writer.SendPacketEx( false ) ? Result.OK : Result.Failed;
		}
	}
}
