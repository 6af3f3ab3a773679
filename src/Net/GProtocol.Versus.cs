/*
 * Handles the client side of versus-mode packets, turn-versus inning results, tutorial progress
 * and another user's lineup. Each OnSend method takes a per-protocol lock, shows the waiting UI,
 * serializes its fields and maps SendPacketEx to OK or Failed. Each reply handler releases that
 * lock, hides the UI and reads fields in a fixed order that must match the sender byte for byte,
 * or every later field is misread. Parsed data goes into the shared singleton managers reached
 * through the static accessors below; handlers for pushed E_ messages take no lock and touch no
 * waiting UI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System.Collections.Generic;

//// Facebook SDK



namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// Each accessor looks up the singleton on every use rather than caching it, so the static
		/// class keeps no manager references of its own.
		/// </summary>
		private static NetworkManager		netMgr				{ get { return Singleton<NetworkManager>.Inst; } }

		private static UserBase				userBase			{ get { return Singleton<UserBase>.Inst; } }
		/// <summary>
		/// These three read fields off the UserBase singleton, so they reflect whatever object
		/// UserBase holds at the moment of the call.
		/// </summary>
		private static DailyData			dailyData			{ get { return Singleton<UserBase>.Inst.dailyData; } }
		private static NewDailyData			newDailyData		{ get { return Singleton<UserBase>.Inst.newDailyData; } }
		private static ContinueDailyData	continueDailyData	{ get { return Singleton<UserBase>.Inst.continueDailyData; } }

		private static ItemManager			itemMgr				{ get { return Singleton<ItemManager>.Inst; } }
		private static EquipManager			equipMgr			{ get { return Singleton<EquipManager>.Inst; } }
		private static CardManager			cardMgr				{ get { return Singleton<CardManager>.Inst; } }
		private static RosterManager		rosterMgr			{ get { return Singleton<RosterManager>.Inst; } }
		private static GoodsManager			goodsMgr			{ get { return Singleton<GoodsManager>.Inst; } }
		private static FriendManager		friendMgr			{ get { return Singleton<FriendManager>.Inst; } }
		private static TrainingManager		trainingMgr			{ get { return Singleton<TrainingManager>.Inst; } }
		private static MissionPackageManager	missionPackageMgr	{ get { return Singleton<MissionPackageManager>.Inst; } }
		private static MissionDailyManager	missionDailyMgr		{ get { return Singleton<MissionDailyManager>.Inst; } }
		private static AchievementManager	achievementMgr		{ get { return Singleton<AchievementManager>.Inst; } }
		private static HallofFameManager	halloffameMgr		{ get { return Singleton<HallofFameManager>.Inst; } }
		private static CollectionManager	collectionMgr		{ get { return Singleton<CollectionManager>.Inst; } }
		private static BroadCastManager		broadCastMgr		{ get { return Singleton<BroadCastManager>.Inst; } }
		private static NoticeMarkManager	noticeMarkMgr		{ get { return Singleton<NoticeMarkManager>.Inst; } }
		private static DynamicEventManager	dyncEventMgr		{ get { return Singleton<DynamicEventManager>.Inst; } }
		private static RouletteManager		rouletteMgr			{ get { return Singleton<RouletteManager>.Inst; } }

		private static HomerunManager		homerunMgr			{ get { return Singleton<HomerunManager>.Inst; } }
		private static SeasonManager		seasonMgr			{	get { return Singleton<SeasonManager>.Inst; } }
		/// <summary>
		/// Resolves SeasonManager first and then reads its hrDerbyMgr member.
		/// </summary>
		private static Season.HRDerbyManager	sHRDerbyMgr		{	get { return seasonMgr.hrDerbyMgr; } }

		private static AuctionManager		auctionMgr			{ get { return Singleton<AuctionManager>.Inst; } }
		private static ScoutManager			scoutMgr			{ get { return Singleton<ScoutManager>.Inst; } }
		private static PlayerPieceManager	playerPieceMgr		{ get { return Singleton<PlayerPieceManager>.Inst; } }
		private static PlayerDraftManager	draftMgr			{ get { return Singleton<PlayerDraftManager>.Inst; } }
		private static IntegrationRecordManager integRecordMgr	{ get { return Singleton<IntegrationRecordManager>.Inst; } }

		private static VersusManager		versusMgr			{ get { return Singleton<VersusManager>.Inst; } }
		private static TurnVersusManager	turnVsMgr			{ get { return Singleton<TurnVersusManager>.Inst; } }
		private static SurvivalManager		survivalMgr			{ get { return Singleton<SurvivalManager>.Inst; } }

		private static ClubManager			clubMgr				{ get { return Singleton<ClubManager>.Inst; } }
		/// <summary>
		/// Reached through clubMgr, so it depends on the ClubManager singleton.
		/// </summary>
		private static Club.OccupyManager	occupyMgr			{ get { return clubMgr.occupyMgr; } }

		private static StaffManager			staffMgr			{ get { return Singleton<StaffManager>.Inst; } }
		private static StaffTrainingManager	sTrainingMgr		{ get { return Singleton<StaffTrainingManager>.Inst; } }

		/// <summary>
		/// Despite the Mgr suffix, this returns the StepMissionInfo stored on the
		/// AchievementManager singleton.
		/// </summary>
		private static StepMissionInfo		stepMissionMgr		{ get { return Singleton<AchievementManager>.Inst.stepMission; } }


		//// VERSUS
		#region VERSUS

		public static Result OnSend_R_VERSUS_INFO(Versus.eModeType modeType)
		{
			// The enum overload only casts to byte and forwards; the byte form is what goes on the
			// wire.
			return OnSend_R_VERSUS_INFO( (byte)modeType );
		}
		public static Result OnSend_R_VERSUS_INFO(byte modeType)
		{
			// If the lock for this protocol type cannot be taken, nothing is shown or sent and
			// Locked is returned; the matching Unlock is in OnRecv_A_VERSUS_INFO.
			if ( !Packet.Lock(PROTOCOL_TYPE.R_VERSUS_INFO) )	return Result.Locked;

			// The (object)true argument here matches the one the reply handler passes when it
			// turns the waiting UI off.
			WaitingUI.Active( true, (System.Object)true );

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_VERSUS_INFO, PACKET_ENCRYPT_TYPE.pET_NONE );
			
			writer.Serialize( modeType );

			// Failed is returned when SendPacketEx reports false; this method makes no Unlock call
			// of its own.
			return writer.SendPacketEx( false ) ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_VERSUS_INFO(PacketRead reader)
		{
			// Unlock runs before any field is read, so the early return below still leaves the
			// protocol free for a new request.
			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_INFO);

			WaitingUI.Active( false, (System.Object)true );

			// Header order is mode byte, season number, season progress, remaining days, then
			// playable end day.
			byte modeType = reader.ReadByte();
			int seasonNo = reader.ReadInt32();
			int seasonProgress = reader.ReadInt32();
			int seasonRemainDay = reader.ReadInt32();
			
			int playableEndDay = reader.ReadInt32();

			// The season description is stored before the mode lookup, so it is updated even when
			// the mode turns out to be unknown.
			versusMgr.SetVersusDescInfo( 0, seasonNo, seasonProgress, seasonRemainDay, playableEndDay );

			// The wire byte is turned into the mode enum; a mode with no VersusInfo gives null.
			VersusInfo vsInfo = versusMgr.GetVersusInfo( Versus.Utility.GetModeType(modeType) );
			if ( vsInfo == null )
			{
				Debug.LogErrorFormat("[VERSUS] versusType({0}) is error!", modeType);
				// On an unknown mode, the rest of the packet is left unread and the call still
				// reports OK.
				Debug.Break(); return Result.OK;
			}

			// The current season point is followed by two rank records of four ints each, current
			// first, then previous.
			vsInfo.rateInfo.currSeasonCurrPoint			= reader.ReadInt32();

			vsInfo.rateInfo.currRankRecord.userRank		= reader.ReadInt32();
			vsInfo.rateInfo.currRankRecord.successive	= reader.ReadInt32();
			vsInfo.rateInfo.currRankRecord.homerun		= reader.ReadInt32();
			vsInfo.rateInfo.currRankRecord.strikeOut	= reader.ReadInt32();

			vsInfo.rateInfo.prevRankRecord.userRank		= reader.ReadInt32();
			vsInfo.rateInfo.prevRankRecord.successive	= reader.ReadInt32();
			vsInfo.rateInfo.prevRankRecord.homerun		= reader.ReadInt32();
			vsInfo.rateInfo.prevRankRecord.strikeOut	= reader.ReadInt32();

			// Win, draw and lose counts and the current streak come next, in that order.
			vsInfo.rateInfo.nWinCount = reader.ReadInt32();
			vsInfo.rateInfo.nDrawCount = reader.ReadInt32();
			vsInfo.rateInfo.nLoseCount = reader.ReadInt32();
			vsInfo.rateInfo.nNowSuccessiveCount = reader.ReadInt32();
			// A negative streak count from the server is shown as 0.
			if (vsInfo.rateInfo.nNowSuccessiveCount < 0)
			{
				vsInfo.rateInfo.nNowSuccessiveCount = 0;
			}
			// Max streak, batter homeruns and pitcher strikeouts are read last in the rate block.
			vsInfo.rateInfo.nMaxSuccessiveCount = reader.ReadInt32();
			vsInfo.rateInfo.nBatterHomerunCount = reader.ReadInt32();
			vsInfo.rateInfo.nPitcherStrikeOutCount = reader.ReadInt32();

			// The penalty point sits between the rate block and the rank list.
			vsInfo.penaltyPoint							= reader.ReadInt32();

			vsInfo.rankerInfos.Clear();

			// The rank list is rebuilt from scratch on each message and then sorted by the element
			// type's own ordering.
			byte rankCount								= reader.ReadByte();
			// The count is a byte, so at most 255 entries; each is three ints, the user index int,
			// three bytes and the team name string.
			for (int r=0; r<rankCount; ++r)
			{
				Versus.UserRankInfo rankInfo			= new Versus.UserRankInfo();

				rankInfo.ranking						= reader.ReadInt32();
				rankInfo.rankPoint						= reader.ReadInt32();
				rankInfo.prevRanking					= reader.ReadInt32();

				rankInfo.userIndex						= reader.ReadInt32();
				rankInfo.userDevision					= reader.ReadByte();
				rankInfo.userTeamNo						= reader.ReadByte();
				rankInfo.userNational					= reader.ReadByte();
				rankInfo.userTeamName					= reader.ReadString();

				vsInfo.rankerInfos.Add( rankInfo );
			}

			vsInfo.rankerInfos.Sort();

			// The name suggests ten entries, but the length comes from the count byte and is not
			// capped here; each result is one byte.
			vsInfo.userMatchResultTop10.Clear();
			byte userMatchResultTop10Cnt				= reader.ReadByte();
			for ( int i = 0; i < userMatchResultTop10Cnt; ++i )
			{
				byte userMatchResult					= reader.ReadByte();
				vsInfo.userMatchResultTop10.Add( userMatchResult );
			}

			// 초기화
			vsInfo.vsGoalMgr.Cleanup();

			// OK is returned on this path and on the unknown-mode path above alike.
			return Result.OK;
		}
		/// <summary>
		/// As a pushed event it has no Unlock or waiting UI call; the out modeType is set from the
		/// packet whether or not a finished season is reported.
		/// </summary>
		public static Result OnRecv_E_VERSUS_WEEKLY_REWARD(PacketRead reader, out Versus.eModeType modeType)
		{
			// Layout: season int, mode byte, rank point, play count, then four reward ints.
			int prevSeasonNo							= reader.ReadInt32();
			byte versusType								= reader.ReadByte();

			int rankPoint								= reader.ReadInt32();
			int playCount								= reader.ReadInt32();

			int reward_Point							= reader.ReadInt32();
			int reward_Successive						= reader.ReadInt32();
			int reward_HomeRun							= reader.ReadInt32();
			int reward_StrikeOut						= reader.ReadInt32();

			// The mode is assigned before the season check, so the caller receives it on every
			// path.
			modeType = Versus.Utility.GetModeType(versusType);
			// A previous season number of 0 or less means there is no finished season to report,
			// so only the reward list and point change are applied.
			if ( prevSeasonNo > 0 )
			{
				VersusInfo vsInfo = versusMgr.GetVersusInfo( modeType );
				if ( vsInfo == null )
				{
					Debug.LogErrorFormat("[VERSUS] versusType({0}) is error!", versusType);
					// Debug.Break only pauses the editor; execution continues into the reward rows
					// below.
					Debug.Break();
				}
				else
				{
					// The rank point and the four rank rewards are copied into one ResultInfo.
					Versus.ResultInfo resultInfo			= new Versus.ResultInfo();

					resultInfo.seasonNo						= prevSeasonNo;
					resultInfo.playCount					= playCount;
					resultInfo.rankPoint					= rankPoint;

					resultInfo.rank_Point					= reward_Point;
					resultInfo.rank_Successive				= reward_Successive;
					resultInfo.rank_HomeRun					= reward_HomeRun;
					resultInfo.rank_StrikeOut				= reward_StrikeOut;

					vsInfo.ApplyResultInfo( resultInfo );
					// The reward info is replaced with an empty one before items are read below,
					// so rewards from an earlier message are not kept.
					vsInfo.ApplyRewardInfo( new Versus.RewardInfo() );
					// The previous result only counts when at least 5 games were played; 4 games
					// gives false, 5 gives true.
					vsInfo.SetPrevResult( playCount < 5 ? false : true );
				}
			}

			// Each row is an int item id, an int count and a tag byte, in a different order from
			// E_VERSUS_REWARD_RESULT, where mode and tag come first.
			byte rewardCount = reader.ReadByte();
			// Reward rows are read even when the mode lookup fails, keeping the stream aligned for
			// the trailing point value.
			for (int i=0; i<rewardCount; ++i)
			{
				int rewardItemID						= reader.ReadInt32();
				int itemCount							= reader.ReadInt32();
				byte tagIndex							= reader.ReadByte();

				// The lookup repeats per row with the same versusType, so it yields the same
				// VersusInfo each time.
				VersusInfo vsInfo				= versusMgr.GetVersusInfo( Versus.Utility.GetModeType( versusType ) );
				// When prevSeasonNo is 0 or less, rewardInfo was not replaced above, so valid rows
				// are appended to whatever list it already holds.
				if ( vsInfo != null && vsInfo.rewardInfo != null )
				{
					// The tag byte is cast straight to RewardInfo.Type; items whose isValid is
					// false are dropped.
					Versus.RewardInfo.RewardItemEx item	= new Versus.RewardInfo.RewardItemEx( (Versus.RewardInfo.Type)tagIndex, rewardItemID, itemCount );
					if (item.isValid)
					{
						vsInfo.rewardInfo.rewardItems.Add( item );
					}
				}
			}

			// 이게 보상 이자 - $$$
			long addPoint								= reader.ReadInt64();
			// The point change is applied last, after all reward rows have been read.
			userBase.Point_Change(addPoint);

			// OK is returned even when the mode lookup failed.
			return Result.OK;
		}
		#endregion VERSUS
		// --

		//// VERSUS - 선수 기록 정보
		#region VERSUS - TeamList

		public static Result OnSend_R_VERSUS_PLAYER_RECORD()
		{
			// The request carries no fields beyond the protocol header.
			if ( !Packet.Lock(PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD) )	return Result.Locked;

			WaitingUI.Active( true, (System.Object)true );

			PacketWriter writer			= netMgr.PacketEx( PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD, PACKET_ENCRYPT_TYPE.pET_NONE );
			// The reply is handled by OnRecv_A_VERSUS_PLAYER_RECORD, which releases the lock.
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_VERSUS_PLAYER_RECORD(PacketRead reader)
		{
			WaitingUI.Active( false, (System.Object)true );
			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_PLAYER_RECORD);

			// Records from an earlier reply are reset before any new ones are made.
			versusMgr.ResetPlayerRecords();

			// This cache is shared by the batter and pitcher loops, so it carries over from the
			// last batter row into the pitcher rows.
			VersusInfo vsInfo			= null;
			// The user's team ID is fetched once and given to every record built below.
			int myTeamID						= Versus.Utility.userTeamID;
			// One buffer is reused for every record row; each row overwrites all 18 entries before
			// use, so no stale values carry over.
			int[] recordValues					= new int[18];

			// Each batter row is an int unique id, a mode byte and 18 int16 values.
			byte recordCount					= reader.ReadByte();
			Debug.Log("##Versus PlayerRecord batter : " + recordCount);
			for ( int i=0; i<recordCount; ++i )
			{
				int uniqueID					= reader.ReadInt32();
				byte modeType					= reader.ReadByte();

				for ( int k=0; k<18; ++k )
				{
					// Values are read as 16-bit and widened into the int buffer.
					recordValues[k]				= reader.ReadInt16();
				}

				Versus.eModeType eMode			= Versus.Utility.GetModeType(modeType);
				// Rows usually arrive grouped by mode, so the lookup is cached and only repeated
				// when the mode changes between rows.
				if ( vsInfo == null || vsInfo.modeType != eMode )
				{
					vsInfo						= versusMgr.GetVersusInfo(eMode);
				}

				// The card is looked up by unique id among the player's local cards, not from
				// packet data.
				PlayerBase player				= Manage.Utility.FindPlayerCard( uniqueID );
				// A row whose card is not found locally is still fully consumed above, so skipping
				// it here does not break the read order.
				if ( player != null && vsInfo != null )
				{
					// The record is keyed by the found card's own uniqueID and playerID.
					BatterRecord record	= vsInfo.MakeBatterRecord( player.uniqueID, player.playerID, myTeamID );
					// The 18 values were all read above to keep the stream aligned, but only the
					// first 15 apply to a batter record; pitchers use all 18.
					for ( int k=0; k<15; ++k )
					{
						// Indexes 0..14 are cast to BatterRecord.Type one to one.
						record.SetRecord( (BatterRecord.Type)k, recordValues[k] );
					}

					// Enchant, main position and break value come from the local card, not the
					// packet.
					record.SetBaseInfo( player.playerEnchant, (int)player.mainPosition, player.breakValue );
				}
			}

			// The pitcher section follows directly with the same row layout.
			byte recordPCount					= reader.ReadByte();
			Debug.Log("##Versus PlayerRecord pitcher : " + recordPCount);
			for ( int i=0; i<recordPCount; ++i )
			{
				int uniqueID					= reader.ReadInt32();
				byte modeType					= reader.ReadByte();

				for ( int k=0; k<18; ++k )
				{
					recordValues[k]				= reader.ReadInt16();
				}

				Versus.eModeType eMode			= Versus.Utility.GetModeType(modeType);
				// For example, if the last batter row and the first pitcher row are both Action
				// mode, the cached VersusInfo is reused without a lookup.
				if ( vsInfo == null || vsInfo.modeType != eMode )
				{
					vsInfo						= versusMgr.GetVersusInfo(eMode);
				}

				PlayerBase player				= Manage.Utility.FindPlayerCard( uniqueID );
				if ( player != null && vsInfo != null )
				{
					PitcherRecord record	= vsInfo.MakePitcherRecord( player.uniqueID, player.playerID, myTeamID );
					for ( int k=0; k<18; ++k )
					{
						// Indexes 0..17 are cast to PitcherRecord.Type.
						record.SetRecord( (PitcherRecord.Type)k, recordValues[k] );
					}

					record.SetBaseInfo( player.playerEnchant, (int)player.mainPosition, player.breakValue );
				}
			}

			// OK is returned even when rows were skipped for missing cards or modes.
			return Result.OK;
		}
		#endregion VERSUS - TeamList
		// --

		//// VERSUS - 시즌 정보
		#region VERSUS - SeasonResult

		public static Result OnRecv_E_VERSUS_REWARD_RESULT(PacketRead reader)
		{
			// Season results are reset before parsing, so nothing from an earlier message remains.
			versusMgr.ResetSeasonResults();

			// One season number is shared by both mode blocks below.
			int prevSeasonNo							= reader.ReadInt32();

			// The server always sends exactly two mode blocks, whatever the season number; the
			// fields are read even when the season is 0 so the reward list that follows lines up.
			for ( int l=0; l<2; ++l )
			{
				// Each block is a mode byte, rank point, play count and four reward ints.
				byte versusType							= reader.ReadByte();

				int rankPoint							= reader.ReadInt32();
				int playCount							= reader.ReadInt32();

				int reward_Point						= reader.ReadInt32();
				int reward_Successive					= reader.ReadInt32();
				int reward_HomeRun						= reader.ReadInt32();
				int reward_StrikeOut					= reader.ReadInt32();

				// With a season of 0 or less, the block is read but nothing is applied.
				if ( prevSeasonNo > 0 )
				{
					VersusInfo vsInfo			= versusMgr.GetVersusInfo( Versus.Utility.GetModeType(versusType) );
					if ( vsInfo == null )
					{
						Debug.LogErrorFormat("[VERSUS] versusType({0}) is error!", versusType);
						Debug.Break();
					}
					else
					{
						Versus.ResultInfo resultInfo		= new Versus.ResultInfo();

						resultInfo.seasonNo					= prevSeasonNo;
						resultInfo.playCount				= playCount;
						resultInfo.rankPoint				= rankPoint;

						resultInfo.rank_Point				= reward_Point;
						resultInfo.rank_Successive			= reward_Successive;
						resultInfo.rank_HomeRun				= reward_HomeRun;
						resultInfo.rank_StrikeOut			= reward_StrikeOut;

						vsInfo.ApplyResultInfo( resultInfo );
						// Reward info is replaced with an empty one before the reward rows further
						// down are read.
						vsInfo.ApplyRewardInfo( new Versus.RewardInfo() );

						// For example, a play count of 4 stores false and 5 stores true.
						vsInfo.SetPrevResult( playCount < 5 ? false : true );
					}
				}
			}

			// Rows carry their own mode byte, so rewards for both modes arrive in one list: mode
			// byte, tag byte, int item id, int count.
			byte rewardCount = reader.ReadByte();
			for (int i=0; i<rewardCount; ++i)
			{
				byte modeType							= reader.ReadByte();
				byte tagIndex							= reader.ReadByte();

				int rewardItemID						= reader.ReadInt32();
				int itemCount							= reader.ReadInt32();

				// Each row looks up the VersusInfo for its own mode.
				VersusInfo vsInfo				= versusMgr.GetVersusInfo( Versus.Utility.GetModeType( modeType ) );
				if ( vsInfo != null && vsInfo.rewardInfo != null )
				{
					Versus.RewardInfo.RewardItemEx item	= new Versus.RewardInfo.RewardItemEx( (Versus.RewardInfo.Type)tagIndex, rewardItemID, itemCount );
					if (item.isValid)
					{
						vsInfo.rewardInfo.rewardItems.Add( item );
					}
				}
			}

			// 이게 보상 이자 - $$$
			long addPoint								= reader.ReadInt64();
			// The point change is applied once, after all rows.
			userBase.Point_Change(addPoint);

			// OK is returned even if a mode block failed its lookup.
			return Result.OK;
		}
		#endregion VERSUS - SeasonInfo
		// --

		//// VERSUS - 가용 티켓
		#region VERSUS - Tickets

		public static Result OnSene_R_VERSUS_TICKET(int currentTickCount)
		{
			// Sends the caller's current ticket count as one int.
			if ( !Packet.Lock(PROTOCOL_TYPE.R_VERSUS_TICKET) )	return Result.Locked;

			WaitingUI.Active( true, (System.Object)true );

			PacketWriter writer			= netMgr.PacketEx( PROTOCOL_TYPE.R_VERSUS_TICKET, PACKET_ENCRYPT_TYPE.pET_NONE );

			writer.Serialize( currentTickCount );

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_VERSUS_TICKET(PacketRead reader)
		{
			// The lock is released before the result byte is checked.
			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_TICKET);

			WaitingUI.Active( false, (System.Object)true );

			// Only result 0 is followed by further fields, the max and work counts as ints.
			byte result			= reader.ReadByte();
			// Every result, success or not, is logged as a warning.
			Debug.LogWarning( string.Format( "A_VERSUS_TICKET {0}", result ) );
			if (result == 0)
			{
				int max			= reader.ReadInt32();
				int workCount	= reader.ReadInt32();

				// Both values are stored together on the versus manager.
				versusMgr.SetVersusTicketInfo( max, workCount );
			}

			// Ticket limits are only updated on result 0; any other result code is passed back to
			// the caller unchanged.
			return new Result(result);
		}
		#endregion VERSUS - Tickets
		// --

		//// VERSUS - 유저간 랭킹, 유저의 랭킹
		#region VERSUS - Ranking
		public static Result OnSene_R_VERSUS_RANKING_USER(Match.PlayType playType, Versus.eRankType rankType)
		{
			// On a held lock, neither the UI nor the stored rank type is touched.
			if ( !Packet.Lock(PROTOCOL_TYPE.R_VERSUS_RANKING_USER) )	return Result.Locked;

			WaitingUI.Active( true, (System.Object)true );

			// The requested rank type is stored so the reply can fall back to it when it echoes
			// rank type 0.
			versusMgr.tempRankTypeIdx = (byte)rankType;

			PacketWriter writer			= netMgr.PacketEx( PROTOCOL_TYPE.R_VERSUS_RANKING_USER, PACKET_ENCRYPT_TYPE.pET_NONE );

			// The play type goes out as a versus type, and the rank type through
			// ConvertToRankTypeByByte; the reply converts back with ConvertToByteByRankType.
			writer.Serialize( Versus.Utility.GetVersusType( playType ) );
			writer.Serialize( Versus.Utility.ConvertToRankTypeByByte(rankType) );

			// The reply is parsed by OnRecv_A_VERSUS_RANKING_USER into a new UserRankList.
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_VERSUS_RANKING_USER(PacketRead reader, out Versus.UserRankList rankInfos)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_RANKING_USER);

			WaitingUI.Active( false, (System.Object)true );

			// Mode and rank type bytes come first, then the entry count.
			byte modeType								= reader.ReadByte();
			byte rankType								= reader.ReadByte();

			// The starting ranking given to the list is fixed at 1 and not read from the packet.
			int lastRanking								= 1;
			
			byte rankCount								= reader.ReadByte();

			// Rank type 0 in the reply falls back to the type stored when the request was sent.
			rankInfos									= new Versus.UserRankList( Versus.Utility.GetModeType(modeType), rankType == 0 ? (Versus.eRankType)versusMgr.tempRankTypeIdx : Versus.Utility.ConvertToByteByRankType( rankType ), lastRanking, rankCount );

			// The entry layout is the same as the ranker entries in A_VERSUS_INFO.
			for (int r=0; r<rankCount; ++r)
			{
				Versus.UserRankInfo		rankInfo	= new Versus.UserRankInfo();

				rankInfo.ranking					= reader.ReadInt32();
				rankInfo.rankPoint					= reader.ReadInt32();
				rankInfo.prevRanking				= reader.ReadInt32();

				rankInfo.userIndex					= reader.ReadInt32();
				rankInfo.userDevision				= reader.ReadByte();
				rankInfo.userTeamNo					= reader.ReadByte();
				rankInfo.userNational				= reader.ReadByte();
				rankInfo.userTeamName				= reader.ReadString();

				// Entries are added in arrival order; this handler does not sort them.
				rankInfos.AddUserRankInfo( rankInfo );
			}

			// The out list is built on every call, even with zero entries.
			return Result.OK;
		}
		#endregion VERSUS - Ranking
		// --
		//// --

		//// VERSUS - 경기 기록
		#region VERSUS - History
		public static Result OnSend_R_VERSUS_HISTORY(Versus.eModeType modeType)
		{
			// Any mode the switch does not name keeps this 0, which is the same value sent for
			// Action.
			int tempModeType	= 0;
			// Friendly mode has no history request and returns Locked without sending; any mode
			// not listed sends 0.
			switch (modeType)
			{
				case Versus.eModeType.Action		: tempModeType = 0; break;
				case Versus.eModeType.Simulation	: tempModeType = 1; break;
				// Returning here comes before Packet.Lock, so no lock is taken for Friendly.
				case Versus.eModeType.Friendly		: return Result.Locked;
			}

			if ( !Packet.Lock(PROTOCOL_TYPE.R_VERSUS_HISTORY) )	return Result.Locked;

			WaitingUI.Active( true, (System.Object)true );

			PacketWriter writer						= netMgr.PacketEx( PROTOCOL_TYPE.R_VERSUS_HISTORY, PACKET_ENCRYPT_TYPE.pET_NONE );

			// The mapped value is sent as a single byte.
			writer.Serialize( (byte)tempModeType );

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_VERSUS_HISTORY(PacketRead reader, out Versus.eModeType modeType)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_VERSUS_HISTORY);

			WaitingUI.Active( false, (System.Object)true );

			// The header is a mode byte and two rank points, mine and the opponent's.
			byte versusType							= reader.ReadByte();
			int myRankPoint							= reader.ReadInt32();
			int oppRankPoint						= reader.ReadInt32();

			// The out mode is set before the lookup, so the caller has it even on Failed.
			modeType = Versus.Utility.GetModeType( versusType );

			VersusInfo vsInfo				= versusMgr.GetVersusInfo(modeType);
			// When the mode has no history holder, the reply is left unread and Failed is
			// returned.
			if (vsInfo == null || vsInfo.vsHistory == null)
			{
				Debug.LogErrorFormat("[VERSUS] {0} find is failed!", versusType);
				return Result.Failed;
			}

			// The history is cleared only after the lookup succeeds, so a failed reply leaves the
			// old history in place.
			vsInfo.vsHistory.Cleanup();

			// Versus Match Point
			byte matchCount							= reader.ReadByte();
			// Each match is an int team id, name string, nation byte, two int16 scores, result
			// byte, int rank point and type byte.
			for ( int i=0; i<matchCount; ++i )
			{
				Versus.MatchPoint matchPoint		= new Versus.MatchPoint();

				matchPoint.vsTeamID					= reader.ReadInt32();
				matchPoint.vsTeamName				= reader.ReadString();
				matchPoint.vsTeamNational			= reader.ReadByte();

				matchPoint.homeScore				= reader.ReadInt16();
				matchPoint.awayScore				= reader.ReadInt16();

				matchPoint.result					= reader.ReadByte();
				matchPoint.rankPoint				= reader.ReadInt32();

				matchPoint.matchType				= reader.ReadByte();

				vsInfo.vsHistory.AddMatchPoint( matchPoint );
			}

			// Versus Day Point
			byte dayCount							= reader.ReadByte();
			// Each day entry is two ints: match day, then rank point.
			for ( int i=0; i<dayCount; ++i )
			{
				Versus.DayPoint dayPoint			= new Versus.DayPoint();

				dayPoint.matchDay					= reader.ReadInt32();
				dayPoint.rankPoint					= reader.ReadInt32();

				vsInfo.vsHistory.AddDayPoint( dayPoint );
			}

			// The two header rank points are handed over only after both lists are filled.
			vsInfo.vsHistory.OnLoadEnding( myRankPoint, oppRankPoint );

			return Result.OK;
		}
		#endregion VERSUS - History
		// --

		////	Turn Versus - Match
		#region R_TURNVERSUS_MATCH_INNING_END
		public static Result OnRecv_A_TURNVERSUS_MATCH_INNING_END(PacketRead reader, ref TurnVersus.MatchReward matchReward)
		{
			// Only the reply side of this inning-end protocol is handled here.
			Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END);

			WaitingUI.Active( false, (System.Object)true );
			// Inning change is resumed before the result byte is checked, so it resumes on failure
			// too.
			Match.GameKeeper.UnPauseInningChange();

			// Only result 0 carries the reward fields; any other code returns with matchReward
			// unchanged.
			byte result = reader.ReadByte();
			if (result == 0)
			{
				// The match-end flag is a byte; any non-zero value becomes true further down.
				int					isMatchEnd	= reader.ReadByte();
				int					addActivePt = reader.ReadInt32();
				int					userHit		= reader.ReadInt32();
				int					userHomerun	= reader.ReadInt32();
				int					userStealing= reader.ReadInt32();
				int					userDrag	= reader.ReadInt32();
				int					userRBI		= reader.ReadInt32();
				int					userDefense	= reader.ReadInt32();
				int					userStrikeOut=reader.ReadInt32();
				int					userDeltaDef=reader.ReadInt32();
				int					userAllHit	= reader.ReadInt32();
				int					userPitching= reader.ReadInt32();
				int					userPoint	= reader.ReadInt32();
				// The point gain is the only 64-bit field; the event ratio int follows it.
				long				addPoint	= reader.ReadInt64();
				int					eventRatio	= reader.ReadInt32();

				// The previous exchange state is reset before the point change is applied.
				userBase.InitPrevExchange();

				userBase.Point_Change(addPoint);

				// The grade point accumulates across innings, while the current inning point holds
				// only this inning's gain.
				turnVsMgr.gradePoint			+= addActivePt;
				turnVsMgr.curInningPoint		=  addActivePt;

				// Eight stat counts add to the weekly record; all-hit, pitching and point are used
				// only for the reward.
				turnVsMgr.weeklyInfo.weeklyRecord[ (int)TurnVersus.WeeklyInfo.RecordType._Hit ]			+= userHit;
				turnVsMgr.weeklyInfo.weeklyRecord[ (int)TurnVersus.WeeklyInfo.RecordType._Homerun ]		+= userHomerun;
				turnVsMgr.weeklyInfo.weeklyRecord[ (int)TurnVersus.WeeklyInfo.RecordType._Stealing ]	+= userStealing;
				turnVsMgr.weeklyInfo.weeklyRecord[ (int)TurnVersus.WeeklyInfo.RecordType._Drag ]		+= userDrag;
				turnVsMgr.weeklyInfo.weeklyRecord[ (int)TurnVersus.WeeklyInfo.RecordType._RBI ]			+= userRBI;
				turnVsMgr.weeklyInfo.weeklyRecord[ (int)TurnVersus.WeeklyInfo.RecordType._Defense ]		+= userDefense;
				turnVsMgr.weeklyInfo.weeklyRecord[ (int)TurnVersus.WeeklyInfo.RecordType._StrikeOut ]	+= userStrikeOut;
				turnVsMgr.weeklyInfo.weeklyRecord[ (int)TurnVersus.WeeklyInfo.RecordType._DeltaDef ]	+= userDeltaDef;

				// A fresh reward object replaces whatever the caller passed in through the ref.
				matchReward				= new TurnVersus.MatchReward();

				// Match index is always reported as 0 here.
				matchReward.matchIDx		= 0;
				matchReward.isMatchEnd		= 0 < isMatchEnd ? true : false;

				matchReward.addActivePoint	= addActivePt;
				// For example, a grade point of 30 before this inning and addActivePt of 12 gives
				// 42 here.
				matchReward.sumActivePoint	= turnVsMgr.gradePoint;
				matchReward.eventRatio		= eventRatio;
				matchReward.SetReward( userAllHit, userPitching, userPoint );
			}

			// The result byte is returned as the Result on both paths.
			return new Result(result);
		}
		#endregion R_TURNVERSUS_MATCH_INNING_END
		// --
		public static Result OnSend_R_TURNVERSUS_MATCH_PUSH(uint matchIDx, int inningState)
		{
			if ( !Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH) )		return Result.Locked;

			WaitingUI.Active( true, (System.Object)true );

			PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH, PACKET_ENCRYPT_TYPE.pET_NONE );
			// The match index goes as a uint, and inningState is narrowed to a byte; in the
			// default unchecked context, values above 255 wrap.
			writer.Serialize( matchIDx );
			writer.Serialize( (byte)inningState );

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_TURNVERSUS_MATCH_PUSH(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH);

			WaitingUI.Active( false, (System.Object)true );

			// The success branch reads nothing further, so only the result byte is consumed.
			byte result = reader.ReadByte();
			if (result == 0)
			{
			}

			return new Result(result);
		}
		////	Turn Versus - Match
		// --

		//// TUTORIAL
		#region Packet_Tutorial

		public static Result OnSend_R_TUTORIAL_USER_INFO()
		{
			// The request carries no fields beyond the protocol header.
			if ( !Packet.Lock(PROTOCOL_TYPE.R_TUTORIAL_USER_INFO) )				return Result.Locked;

			WaitingUI.Active( true, (System.Object)true );

			PacketWriter writer					= netMgr.PacketEx( PROTOCOL_TYPE.R_TUTORIAL_USER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE );

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_TUTORIAL_USER_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TUTORIAL_USER_INFO);

			WaitingUI.Active( false, (System.Object)true );

			// Each entry is one completion id byte.
			byte count							= reader.ReadByte();

			for ( int i=0; i<count; ++i )
			{
				byte completeID					= reader.ReadByte();
				// Each id is applied to TutorialManager as it is read.
				Singleton<TutorialManager>.Inst.ApplyComplete( completeID );
			}

			// Completions are applied before the count check, so a count above the maximum still
			// marks each id but returns Failed without storing the count.
			if ( Singleton<TutorialManager>.Inst.MaxCount < count )
				return Result.Failed;

			// For example, with MaxCount 10, a count of 10 is stored and 11 is rejected above.
			Singleton<TutorialManager>.Inst.CompleteCount =count;

			return Result.OK;
		}
		public static Result OnSend_R_TUTORIAL_COMPLETE(byte tutorialID)
		{
			// The reply handler applies the completion only when the server returns result 0.
			if ( !Packet.Lock(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE) )				return Result.Locked;

			WaitingUI.Active( true, (System.Object)true );

			PacketWriter writer					= netMgr.PacketEx( PROTOCOL_TYPE.R_TUTORIAL_COMPLETE, PACKET_ENCRYPT_TYPE.pET_NONE );

			writer.Serialize( tutorialID );

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_TUTORIAL_COMPLETE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE);

			WaitingUI.Active( false, (System.Object)true );

			// The result byte is widened to int before building the Result.
			int result							= reader.ReadByte();

			if ( result == 0 )
			{
				// The completion id is present only on result 0.
				byte completeID					= reader.ReadByte();
				Singleton<TutorialManager>.Inst.ApplyComplete( completeID );
			}

			return new Result(result);
		}
		#endregion Packet_Tutorial
		//// --

		#region Packet_User_Lineup

		public static Result OnSend_R_USER_LINEUP(int userIndex, byte userDivision)
		{
			if ( !Packet.Lock(PROTOCOL_TYPE.R_USER_LINEUP) )	return Result.Locked;

			WaitingUI.Active( true, (System.Object)true );

			// Same instance as the netMgr accessor, reached directly.
			PacketWriter writer					= Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_USER_LINEUP, PACKET_ENCRYPT_TYPE.pET_NONE );

			// The division is written before the index, while the reply reads the index first.
			writer.Serialize( userDivision );
			writer.Serialize( userIndex );

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		public static Result OnRecv_A_USER_LINEUP(PacketRead reader, ref UserTeamInfo userTeamInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_USER_LINEUP);

			WaitingUI.Active( false, (System.Object)true );

			// The header is index int, division byte, team name, nation byte and one more byte
			// passed to the roster info.
			int userIndex				= reader.ReadInt32();
			byte userDivision			= reader.ReadByte();
			string userTeamName			= reader.ReadString();
			int userNation_ID			= reader.ReadByte();
			byte clubLocalDescCheck		= reader.ReadByte();

			// An empty user index or team name stops parsing here with error code 2001; the rest
			// of the packet is left unread.
			if ( userIndex == 0 || string.IsNullOrEmpty(userTeamName) )
			{
				Debug.LogError("#Network A_USER_LINEUP failed!");
				return new Result(0, 2001);
			}

			// The division arrives zero-based and is shifted by one before building the roster
			// info.
			userDivision++;
			// For example, a division of 0 on the wire becomes 1.
			UserRosterInfo rosterInfo		= new UserRosterInfo( userIndex, userDivision, userTeamName, userNation_ID, clubLocalDescCheck );

			// Cards from this packet go into this local holder, and the slot loop looks players up
			// here rather than among the user's own cards.
			UserCardInfo cardInfo			= new UserCardInfo();
			// Each roster entry is a state byte, a uniform color int and a price long.
			int rosterCount					= reader.ReadByte();
			for ( int i = 0; i < rosterCount; i++ )
			{
				int rosterState				= reader.ReadByte();
				int teamColorIdx			= reader.ReadInt32();

				// Both the player roster and the staff roster are created for every roster state
				// read.
				Roster roster				= rosterInfo.BuildRoster( rosterState );
				StaffRoster staffRoster		= rosterInfo.BuildStaffRoster( rosterState );

				long lineupPrice			= reader.ReadInt64();

				roster.ApplyTeamUniform( teamColorIdx );
				roster.ApplyRosterPrice( lineupPrice );
			}

			// Each card is unique id, player id, enchant byte, exp int, rental byte, then equip,
			// stat and break bytes.
			int cardCount					= reader.ReadByte();
			for ( int i = 0; i < cardCount; i++ )
			{
				Match.xPlayerData playerData			= new Match.xPlayerData();
				playerData.uniqueID						= reader.ReadInt32();
				playerData.playerID						= reader.ReadInt32();
				playerData.enchant						= reader.ReadByte();
				playerData.exp							= reader.ReadInt32();
				// Any non-zero rental byte means true.
				playerData.isRental						= 0 < reader.ReadByte() ? true : false;

				playerData.listEquipData				= new List<Match.xEquipData>();
				// Each card carries exactly 6 equip entries (int id, byte, byte) even when a slot
				// is empty, so this count is fixed, not read from the packet.
				for ( int e = 0; e < 6; e++ )
				{
					// C# evaluates arguments left to right, so the int and the two bytes are read
					// in wire order.
					playerData.listEquipData.Add( new Match.xEquipData( reader.ReadInt32(), reader.ReadByte(), reader.ReadByte() ) );
				}

				// Each card is followed by 14 add-stat bytes; the count must match the sender or
				// every later field is read out of place.
				for ( int a = 0; a < 14; a++ )
				{
					// Stat index a runs 0..13 and is passed as is.
					playerData.SetAddStat( a, reader.ReadByte() );
				}

				// The break value byte closes each card entry.
				playerData.breakValue = reader.ReadByte();

				// The built player is stored so the slot loop below can find it by unique id.
				cardInfo.AddCard( playerData.BuildPlayer() );
			}

			Roster lastRoster				= null;
			// Each slot entry is roster state, player position and slot position bytes, a unique
			// id int and a captain byte.
			int slotCount					= reader.ReadByte();
			for (int s = 0; s < slotCount; ++s)
			{
				int rosterState			= reader.ReadByte();
				int playerPosition		= reader.ReadByte();
				int slotPosition		= reader.ReadByte();
				int playerUniqueID		= reader.ReadInt32();
				bool isCaptain			= 0 < reader.ReadByte() ? true : false;
				// --
				if ( lastRoster == null || lastRoster.rosterNo != rosterState )
				{
					// The roster is looked up again only when the state differs from the previous
					// slot.
					lastRoster			= rosterInfo.FindRoster(rosterState);
				}

				if ( lastRoster == null )
				{
					Debug.LogErrorFormat("[LOAD] roster({0}) find is failed!", rosterState);
					// All slot fields are already read, so skipping keeps the stream aligned.
					Debug.DebugBreak(); continue;
				}

				PlayerBase player		= null;
				// A unique id of 0 or less means an empty slot and is applied with a null player.
				if ( 0 < playerUniqueID )
				{
					player				= cardInfo.FindCard(playerUniqueID);
					if (player == null)
					{
						Debug.LogErrorFormat("[LOAD] card({0}) find is failed!", playerUniqueID);
						Debug.DebugBreak(); continue;
					}
				}

				// The position byte is cast straight to PlayerPosition.
				lastRoster.ApplyLineup( slotPosition, (PlayerPosition)playerPosition, player, isCaptain );
				// --
			}

			StaffBaseList staffList			= new StaffBaseList();
			// Each staff entry is uid, code, grade byte, enchant code, two skill indexes, then 13
			// stat bytes.
			int staffCount					= reader.ReadByte();
			for ( int i=0; i<staffCount; ++i )
			{
				int staffUID				= reader.ReadInt32();
				int staffCode				= reader.ReadInt32();
				byte staffGrade				= reader.ReadByte();

				int enchantCode				= reader.ReadInt32();
				int skill1Idx				= reader.ReadInt32();
				int skill2Idx				= reader.ReadInt32();				

				// When BuildCard returns null, enchant and skills are skipped, but the stat bytes
				// are still read below.
				StaffBase staff				= staffList.BuildCard( staffUID, staffCode, staffGrade );

				if ( staff != null )
				{
					staff.enchantDeck.Apply( enchantCode );
					// Skill slots 0 and 1 receive the two indexes in the order they arrived.
					staff.skill.Add( 0, skill1Idx );
					staff.skill.Add( 1, skill2Idx );
				}

				// Staff stats are indexed 0..13 but index 0 is not on the wire: only 13 bytes
				// follow per staff, and the skip happens before the read.
				for ( int s=0; s<14; ++s )
				{
					// Skip
					if ( s == 0 )	continue;

					byte stat				= reader.ReadByte();
					// The stat bytes are consumed even when BuildCard returned null, so the stream
					// stays aligned for the next staff entry.
					if ( staff != null )
					{
						// Index s, from 1 to 13, is cast to PlayerAddStat.
						staff.stat[ (PlayerAddStat)s ] = stat;
					}
				}
			}

			// Each staff slot is roster byte, slot byte and staff uid int.
			int staffSlotCount				= reader.ReadByte();
			for ( int i=0; i<staffSlotCount; ++i )
			{
				byte rosterNo				= reader.ReadByte();
				int slotPos					= reader.ReadByte();
				int staffUID				= reader.ReadInt32();

				// An unknown staff roster or staff uid is skipped without a log, unlike the player
				// slot loop.
				StaffRoster staffLine		= rosterInfo.FindStaffRoster( rosterNo );
				if ( staffLine != null )
				{
					StaffBase staff			= staffList.GetStaff( staffUID );
					if ( staff != null )
					{
						// A staff member is only equipped when the slot position matches the
						// staff's own position; a mismatch leaves the slot empty.
						if ( staff.position == slotPos )
						{
							// The staff is fetched a second time by the same uid and equipped.
							staffLine.Equip( staffList.GetStaff( staffUID ) );
						}
						else
						{
							Debug.LogErrorFormat("[User.Lineup] Staff position error!! slot({0}), staff.pos({1})", (StaffPosition)slotPos, staff.enum_position);
							Debug.Break();
						}
					}
				}
			}

			// Rank info is keyed by the index and team name read in the header.
			UserVsRankInfo vsRankInfo				= new UserVsRankInfo( userIndex, userTeamName );

			// Versus Rank Infos
			for (int r = 0; r < 2; ++r)
			{
				// Exactly two mode blocks follow, and the loop index 0 or 1 is used as the mode
				// byte.
				VsModeRankInfo vsModeRankInfo		= new VsModeRankInfo();

				vsModeRankInfo.modeType				= Versus.Utility.GetModeType( (byte)r );
				// Each block is six ints: rank point, last ranking, win, draw, lose and max
				// streak.
				vsModeRankInfo.rankPoint			= reader.ReadInt32();
				vsModeRankInfo.lastRanking			= reader.ReadInt32();

				vsModeRankInfo.winCount				= reader.ReadInt32();
				vsModeRankInfo.drawCount			= reader.ReadInt32();
				vsModeRankInfo.loseCount			= reader.ReadInt32();

				vsModeRankInfo.maxWinContinue		= reader.ReadInt32();
				// --

				vsRankInfo.AddModeRankInfo( vsModeRankInfo, true );
			}

			// Clube Info
			UserClubInfo clubInfo					= new UserClubInfo();
			// The club block is index int, name string, two emblem ints and a line count byte.
			int clubIndex							= reader.ReadInt32();
			string clubName							= reader.ReadString();
			int clubEmblemCategory					= reader.ReadInt32();
			int clubEmblemCode						= reader.ReadInt32();
			byte clubDesignLineCount				= reader.ReadByte();

			// Name and emblem are applied separately to the same club info.
			clubInfo.SetClubInfo( clubIndex, clubName );
			clubInfo.SetClubEmblem( clubEmblemCategory, clubEmblemCode, clubDesignLineCount );

			// Make
			userTeamInfo							= UserTeamInfo.Make( rosterInfo, vsRankInfo, clubInfo );
			// Make returning null is reported as error code 2002.
			if (userTeamInfo == null)
			{
				// Only a null from Make ends up here; every earlier skip still reaches OK.
				return new Result(0, 2002);
			}
			// --

			return Result.OK;
		}
		#endregion Packet_User_Lineup
		// --
	}
}
