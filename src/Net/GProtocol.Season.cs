/*
 * Builds and parses the season-mode packets for a pennant race: ending a round, reporting AI-only
 * match records, the break between rounds, reloading a game in progress, and the season-end
 * awards. Every R_ request takes a per-protocol lock with Packet.Lock and shows the waiting UI.
 * Its paired OnRecv handler releases the lock and hides the UI first, then reads a status byte,
 * and reads the rest only when that byte is 0. Replies are read strictly in wire order, so each
 * read, including fields that are then ignored, keeps the reader aligned for the next one. Parsed
 * data is written into the shared season manager, the user, collection and draft managers, and
 * into the caller's ref arguments.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;

using UnityEngine;
using LitJson;


namespace Net
{
	public static partial class GProtocol
	{
		// -----------------------------------------------------------------
		// MatchEnd
		// -----------------------------------------------------------------
		public static Result OnSend_R_SEASON_MATCHEND()
		{
			// Runs only after the current round has finished. Otherwise it logs and returns
			// Result(0, 1001) before any lock is taken or any packet is built.
			if (seasonMgr.pennantRace == null || seasonMgr.pennantRace.matchPlaying == null || !seasonMgr.pennantRace.matchPlaying.IsRoundEnd())
			{
				Debug.LogError("!!!--ERROR--!!!");
				return new Result(0, 1001);
			}

			// While a request of this type is pending, a second call returns Locked.
			// OnRecv_A_SEASON_MATCHEND releases the lock when the reply arrives.
			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_MATCHEND))
				return Result.Locked;

			WaitingUI.Active(true, true, null);

			// This request is AES-encrypted; the break-time request, which has a similar body, is
			// not.
			PacketWriter		writer	= netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_MATCHEND, PACKET_ENCRYPT_TYPE.pET_AES);
			Season.MatchPlaying	match	= seasonMgr.pennantRace.matchPlaying;

			// The count is narrowed to a byte, so only its low 8 bits reach the wire: for example,
			// 256 matches would be written as 0.
			writer.Serialize((byte)match.roundMatches.Count);

			foreach (Season.MatchPlay matchPlay in match.roundMatches)
			{
				// The loop stops at the first match without a valid result. Entries after it are
				// not written.
				if (!matchPlay.matchResult.isValid)
				{
					Debug.LogError("!!!--ERROR--!!!");
					break;
				}

				// Team ids are converted to season team ids and sent as single bytes. The scores
				// follow as ushort, then the two pitcher UIDs at their declared type.
				writer.Serialize((byte)seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.homeTeamID));
				writer.Serialize((byte)seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.awayTeamID));

				writer.Serialize((ushort)matchPlay.matchResult.homeScore);
				writer.Serialize((ushort)matchPlay.matchResult.awayScore);

				writer.Serialize(matchPlay.matchResult.homePitcherUID);
				writer.Serialize(matchPlay.matchResult.awayPitcherUID);
			}

			// An MVP batter is reported only when the recorded MVP belongs to the user's team. In
			// every other case, including no MVP record, 0 is sent.
			int mvpBatterSubID = 0;

			if (match.mvpRecord != null  &&  match.mvpRecord.teamID == seasonMgr.userTeamID)
				mvpBatterSubID = match.mvpRecord.subID;

			writer.Serialize(mvpBatterSubID);

			// OK only means the packet was handed off for sending. The outcome arrives later
			// through OnRecv_A_SEASON_MATCHEND.
			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Parses the round-end reply. Card, mission, item and deco rewards are gathered into one
		/// GameReward, which goes into info and is also passed to the user's match play and the
		/// collection check. The season then advances to the step and round the server sent.
		/// </summary>
		public static Result OnRecv_A_SEASON_MATCHEND(PacketRead reader, ref SeasonMatchResult info)
		{
			// The lock is released before the status byte is checked, so a failed result also
			// frees the protocol for another request.
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MATCHEND);

			WaitingUI.Active(false, true, null);

			byte result = reader.ReadByte();

			if (result == 0)
			{
				byte		playType		= reader.ReadByte();	// 0: 일반모드, 1: 자동모드
				byte		roundNO			= reader.ReadByte();
				byte		seasonStep		= reader.ReadByte();
				// The previous home and away win/lose bytes are read here but passed to
				// seasonMgr.Result later in away-then-home order.
				byte		prevHomeWinLose	= reader.ReadByte();
				byte		prevAwayWinLose	= reader.ReadByte();
				byte		existPrevResult	= reader.ReadByte();

				int			eventAttendBonus= reader.ReadInt32();
				int			eventWinBonus	= reader.ReadInt32();
				int			rewardPoint		= reader.ReadInt32();
				int			rewardPointEx	= reader.ReadInt32();
				int			rewardPointSpec	= reader.ReadInt32();
				int			rewardPointCash	= reader.ReadInt32();
				int			actionPoint		= reader.ReadInt32();
				long		userPoint		= reader.ReadInt64();
				int			remainActionPoint	= reader.ReadInt32();
				byte		userWinLose		= reader.ReadByte();

				// - 보상 요약 정보 구성
				byte		conditionCount	= reader.ReadByte();

				// This single GameReward gathers player exp, reward points, picked and combo
				// items, deco items and draft flags before info takes it.
				Match.GameReward	rewardInfo	= new Match.GameReward();

				// The exp list is sized from conditionCount before any entries are added in the
				// loop below.
				rewardInfo.NewPlayerExp(conditionCount);
				rewardInfo.SetEventRate(eventAttendBonus, eventWinBonus);
				rewardInfo.AddRewardPoint(rewardPoint, rewardPointEx, 0);
				rewardInfo.AddRewardPointEx(rewardPointCash, rewardPointSpec);	// rewardPointEx is Cash
				rewardInfo.AddActionPoint(actionPoint);

				// Each entry overwrites a known card's condition, stamina, training exp and
				// training points. Every field is read even when the card is not found, so the
				// stream stays aligned.
				for (int i = 0; i < conditionCount; i++)
				{
					int		playerID		= reader.ReadInt32();
					// conditionType only labels the exp reward entry, while conditionValue becomes
					// the card's ConditionState.
					int		conditionType	= reader.ReadByte();
					int		conditionValue	= reader.ReadByte();
					int		staminaValue	= reader.ReadUInt16();
					int		trainingPoint	= reader.ReadInt32();
					int		trainingEXP		= reader.ReadInt32();

					PlayerBase player = Manage.Utility.FindPlayerCard(playerID);
					if (player != null)
					{
						// The gain must be taken before trainingEXP is overwritten. For example,
						// with a stored 120 and a received 150, plusExp is 30 and an entry is
						// added; with 150 received as 150, no entry is added.
						int plusExp = trainingEXP - player.trainingEXP;

						player.condition = (ConditionState)conditionValue;
						player.staminaScaling = staminaValue;
						player.trainingEXP = trainingEXP;
						player.trainingPoint = trainingPoint;

						if (0 < plusExp)
							rewardInfo.AddPlayerExp(player, plusExp, player.trainingEXP, conditionType);
					}
				}

				// - MISSION
				byte	missionCount = reader.ReadByte();
				// The mission-clear list is reset and sized to missionCount before the loop adds
				// entries.
				seasonMgr.missionMgr.NewMissionClear(missionCount);

				for (int i = 0; i < missionCount; i++)
				{
					int missionNO = reader.ReadInt32();
					int playerID = reader.ReadInt32();
					int teamID = reader.ReadInt32();
					int playerGrade = reader.ReadByte();
					// When the card is missing, it is built with enchant 0 and the received team
					// and grade, so the clear entry still has a player to show.
					byte enchant = 0;
					int uID = reader.ReadByte();

					// 카드가 없으면 미션 완료 쿠폰 선물.
					PlayerBase player = Manage.Utility.FindPlayerCard(playerID);
					if (player == null)
						player = PlayerFactory.BuildNewCard(teamID, playerGrade, enchant, 0);

					if (player != null)
					{
						seasonMgr.missionMgr.AddMissionClear(missionNO, player);
					}
				}

				// - REWARD ITEMS
				byte	acquiredCount = reader.ReadByte();

				// Only Pick and Combo items are recorded in the reward. Other item types are read
				// and dropped.
				for (int i = 0; i < acquiredCount; i++)
				{
					byte	itemType = reader.ReadByte();
					int		itemId = reader.ReadInt32();
					int		itemCount = reader.ReadInt32();

					switch ((ItemType)itemType)
					{
						case ItemType.Pick:			rewardInfo.SetPickItem(itemId, itemCount);	break;
						case ItemType.Combo:		rewardInfo.SetComboItem(itemId, itemCount);	break;
					}
				}

				// - SEASONMISSION
				int		thisSeasonMissionID		= reader.ReadInt32();
				// The reward type here is a single byte, while the next rewarder type is an Int32.
				// ApplyMission takes the reward count after the next-mission values, not in read
				// order.
				int		thisSeasonRewardType	= reader.ReadByte();
				int		thisSeasonRewardCount	= reader.ReadInt32();
				int		nextSeasonMissionID		= reader.ReadInt32();
				int		nextSeasonRewarderType	= reader.ReadInt32();
				// - UPDATE SEASONMISSION
				seasonMgr.matchMission.ApplyMission(thisSeasonMissionID, thisSeasonRewardType, nextSeasonMissionID, nextSeasonRewarderType, thisSeasonRewardCount, userWinLose);

				// - PLAY TIME
				double playTimeSec = reader.ReadDouble();
				// Both times are read as doubles in seconds. info.result takes the play type byte
				// read at the top of the payload.
				double resumeTimeSec = reader.ReadDouble();
				info.result = playType;
				info.SetPlayTime(playTimeSec, resumeTimeSec);
				Debug.LogWarningFormat("Reguler Season : playTime minute {0}", info.playTime.TotalMinutes);

				// - DECO ITEM
				byte decoItemCount = reader.ReadByte();
				// The deco list is sized before its entries are added. Each entry is a code and a
				// value, both Int32.
				rewardInfo.NewDecoItems(decoItemCount);
				for (int i = 0; i < decoItemCount; ++i)
				{
					int decoItemCode = reader.ReadInt32();
					int decoItemValue = reader.ReadInt32();

					rewardInfo.AddDecoItem(decoItemCode, decoItemValue);
				}

				// - SUMMARY
				info.rewardInfo = rewardInfo;

				// - AWARD EXP
				Season.MatchPlay matchPlay = seasonMgr.GetUserMatchPlay();
				// When the season manager has no user match play for the round, no match play
				// receives the reward.
				if (matchPlay != null)
				{
					matchPlay.OnMatchReward(rewardInfo);
				}

				// InitPrevExchange runs before Point_Change receives the point value read from the
				// reply.
				userBase.InitPrevExchange();
				userBase.Point_Change(userPoint);

				// The collection check runs on the finished reward, after the user's match play
				// has handled it.
				collectionMgr.CheckingCard(rewardInfo);

				// The true flag is passed only here; the break-time and reward handlers pass
				// false.
				seasonMgr.Next((SeasonSeries)seasonStep, roundNO, true);
				
				// existPrevResult is treated as a flag: any nonzero byte means a previous result
				// exists.
				seasonMgr.Result(prevAwayWinLose, prevHomeWinLose, existPrevResult > 0 ? true : false);

				// add remain action point
				seasonMgr.SetActionPoint(remainActionPoint);

				// The status becomes MatchResult only after the season has advanced, and the
				// resume info is cleared because the match is finished.
				seasonMgr.OnStatus(SeasonStatus.MatchResult);

				seasonMgr.resumeInfo.Clear();

				// The draft fields come last on the wire. Any nonzero availability byte or
				// positive count sets the matching notification flag, and a local push is
				// scheduled only when the count is above 0.
				byte draftAvail = reader.ReadByte();
				int draftCount = reader.ReadInt32();
				int draftRemainToken = reader.ReadInt32();
				draftMgr.SetRemainToken(draftRemainToken);

				rewardInfo.SetDraftNoti(draftAvail > 0, draftCount > 0);

				if (draftCount > 0)
					Singleton<Garlania.Wrapper.LocalPush>.Inst.SendDraftPush(draftCount, Garlania.Wrapper.LocalPush.LocalPushID.Draft_ObtainMax);


				Debug.LogFormat("#Network : Season PR MatchEnd {0} {1}", roundNO, seasonStep);
			}

			// The status byte is returned whether or not the payload was read.
			return new Result(result);
		}


		// -----------------------------------------------------------------
		// MatchEnd-AI
		// -----------------------------------------------------------------
		public static Result OnSend_N_SEASON_MATCHEND(int league = 0)
		{
			// This uses the same round-end guard and Result(0, 1001) as the user match-end
			// request.
			if (seasonMgr.pennantRace == null || seasonMgr.pennantRace.matchPlaying == null || !seasonMgr.pennantRace.matchPlaying.IsRoundEnd())
			{
				Debug.LogError("!!!--ERROR--!!!");
				return new Result(0, 1001);
			}

			List<BatterRecord> batters = null;
			List<PitcherRecord> pitchers = null;

			Season.MatchPlaying match = seasonMgr.pennantRace.matchPlaying;

			// A failed gather is only logged. Execution continues to the empty check below.
			if (!match.GatherAIPlayerRecords(out batters, out pitchers, league))
			{
				Debug.LogError("[SEASON] AI-Match's player record isn't gather!");
			}

			// When there are no batter and no pitcher records, it returns Result(0, 1002) and
			// nothing is sent.
			if (batters.Count == 0 && pitchers.Count == 0)
				return new Result(0, 1002);


			// This notice takes no lock, shows no waiting UI and is not encrypted, and no reply
			// handler is paired with it here.
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_MATCHEND, PACKET_ENCRYPT_TYPE.pET_NONE);

			// Each batter is written as its uniqueID followed by 18 ushort values from indexes 0
			// to 17, after a byte-sized count.
			writer.Serialize((byte)batters.Count);

			foreach (BatterRecord batter in batters)
			{
				writer.Serialize(batter.uniqueID);

				for (int r = 0; r < 18; ++r)
				{
					writer.Serialize((ushort)batter[r]);
				}
			}

			// The pitcher block uses the same layout as the batter block: a byte count, then per
			// pitcher a uniqueID and 18 ushort values.
			writer.Serialize((byte)pitchers.Count);

			foreach (PitcherRecord pitcher in pitchers)
			{
				writer.Serialize(pitcher.uniqueID);

				for (int r = 0; r < 18; ++r)
				{
					writer.Serialize((ushort)pitcher[r]);
				}
			}

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		// -----------------------------------------------------------------
		// BreakTime
		// -----------------------------------------------------------------
		public static Result OnSend_R_SEASON_BREAKTIME()
		{
			// Unlike the match-end requests, this one has no round-end guard.
			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_BREAKTIME))
				return Result.Locked;

			WaitingUI.Active(true, true, null);

			PacketWriter		writer		= netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_BREAKTIME, PACKET_ENCRYPT_TYPE.pET_NONE);
			// pennantRace and matchPlaying are used without a null check, so they must already be
			// set when this is called.
			Season.MatchPlaying	match		= seasonMgr.pennantRace.matchPlaying;
			
			// The play roster byte comes before the match count.
			writer.Serialize((byte)seasonMgr.playRoster);

			// Only the entries written by the loop below are counted, up to the first invalid result.
			int validCount = 0;
			foreach (Season.MatchPlay matchPlay in match.roundMatches)
			{
				if (!matchPlay.matchResult.isValid)
					break;
				validCount++;
			}
			writer.Serialize((byte)validCount);

			// This loop writes the same fields as the match-end request and stops at the same
			// point as the count loop. For example, with results valid, valid, invalid, valid, the
			// count is 2 and two entries are written.
			foreach (Season.MatchPlay matchPlay in match.roundMatches)
			{
				if (!matchPlay.matchResult.isValid)
				{
					Debug.LogError("!!!--ERROR--!!!");
					break;
				}

				writer.Serialize((byte)seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.homeTeamID));
				writer.Serialize((byte)seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.awayTeamID));

				writer.Serialize((ushort)matchPlay.matchResult.homeScore);
				writer.Serialize((ushort)matchPlay.matchResult.awayScore);

				writer.Serialize(matchPlay.matchResult.homePitcherUID);
				writer.Serialize(matchPlay.matchResult.awayPitcherUID);
			}

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Parses the break-time reply. It updates stamina for the listed cards, then sets the
		/// status and advances the season.
		/// </summary>
		public static Result OnRecv_A_SEASON_BREAKTIME(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_BREAKTIME);

			WaitingUI.Active(false, true, null);

			byte result = reader.ReadByte();

			if (result == 0)
			{
				byte prevRoundNO = reader.ReadByte();
				byte nextSeasonStep = reader.ReadByte();
				byte prevHomeWinLose = reader.ReadByte();
				byte prevAwayWinLose = reader.ReadByte();
				byte existPrevResult = reader.ReadByte();
				byte resultConditionCount = reader.ReadByte();

				// - staminaConditionUpdate
				for (int i = 0; i < resultConditionCount; i++)
				{
					// Each entry carries only a stamina value. Both fields are read even for an
					// unknown card id, which is then skipped.
					int playerID = reader.ReadInt32();
					int staminaValue = reader.ReadUInt16();

					PlayerBase player = Manage.Utility.FindPlayerCard(playerID);
					if (player != null)
					{
						player.staminaScaling = staminaValue;
					}
				}

				// Here the status is set to Playing before Next runs, while the match-end handler
				// sets its status after Next.
				seasonMgr.OnStatus(SeasonStatus.Playing);
				seasonMgr.Next((SeasonSeries)nextSeasonStep, prevRoundNO, false);
				seasonMgr.Result(prevAwayWinLose, prevHomeWinLose, existPrevResult > 0 ? true : false);

				Debug.Log(string.Format("#Network : Season BreakTime {0} {1}", prevRoundNO, nextSeasonStep));
			}

			return new Result(result);
		}

		// -----------------------------------------------------------------
		// Load OnGame
		// -----------------------------------------------------------------
		public static Result OnSend_R_SEASON_ONGAME_LOAD()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD))
				return Result.Locked;

			WaitingUI.Active(true, true, null);

			// The load request has no body beyond its protocol type.
			PacketWriter		writer		= Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Rebuilds a game in progress from the server snapshot. A local DataLoader collects team
		/// data, while the caller's GameLoader collects in-game state, records and runners. Both
		/// are applied to the season's match data manager, and a game that has already ended is
		/// settled right away.
		/// </summary>
		public static Result OnRecv_A_SEASON_ONGAME_LOAD(PacketRead reader, ref Match.GameLoader gLoader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD);
			WaitingUI.Active(false, true, null);

			byte				result		= reader.ReadByte();

			if (result == 0)
			{
				Match.DataLoader	dLoader		= new Match.DataLoader();

				// A continued game always loads with isNetMode false and isContinue true.
				gLoader.isNetMode		= false;
				gLoader.isContinue		= true;

				Match.PlayType	playType	= (Match.PlayType)reader.ReadByte();
				dLoader.playStyle				= (Match.PlayStyle)reader.ReadByte();
				dLoader.passInning				= reader.ReadByte();
				// Any nonzero byte turns quick play on, and the same rule applies to the all-star
				// flag below.
				gLoader.playQuick				= 0 < reader.ReadByte() ? true : false;

				// The AI difficulty is derived from the season level, not from the packet.
				dLoader.gameLevel				= Season.Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);

				dLoader.isAllStar				= 0 < reader.ReadByte() ? true : false;

				// The all-star game's options are its own: the person's stored ones stay (read again below).
				seasonMgr.ApplyPlayType(playType, dLoader.playStyle, gLoader.playQuick, !dLoader.isAllStar);
				if (!dLoader.isAllStar) seasonMgr.ApplyPassInning(dLoader.passInning);

				// A value of 0 or less leaves the stored all-star team id unchanged.
				int allStarTeamIDSelected		= reader.ReadInt32();
				if (0 < allStarTeamIDSelected)
					seasonMgr.SetUserAllStarTeamID(allStarTeamIDSelected);
				// The round's match is the all-star game, as its start made it; its teams are reset
				// to the ids read below (OnCorrectAllStarTeamInfo).
				if (dLoader.isAllStar)
				{
					// After Clear and Add, the round holds exactly one match, for the current
					// round number, with the user's all-star team against team id 0.
					seasonMgr.pennantRace.matchPlaying.Clear();
					seasonMgr.pennantRace.matchPlaying.Add(new Season.MatchPlay(new Season.MatchInfo(seasonMgr.roundNumber, seasonMgr.userAllStarTeamID, 0), true, true));
				}


				dLoader.gameNo					= (int)seasonMgr.GetMatchPlayNo();
				// Most paired fields from here on are read away first and home second.
				dLoader.awayTeamData.starter	= reader.ReadByte();
				dLoader.homeTeamData.starter	= reader.ReadByte();

				gLoader.awayTeamInfo.holdCondition		= reader.ReadByte();
				gLoader.homeTeamInfo.holdCondition		= reader.ReadByte();

				gLoader.awayTeamInfo.pitchCount			= reader.ReadInt32();
				gLoader.homeTeamInfo.pitchCount			= reader.ReadInt32();

				gLoader.awayTeamInfo.batterIndex		= reader.ReadByte();
				gLoader.homeTeamInfo.batterIndex		= reader.ReadByte();

				// The server sends season team ids. After conversion to user team ids, the same
				// value fills both userID and teamID in both loaders.
				int		awayTeamID						= reader.ReadInt32();
				awayTeamID								= seasonMgr.ConvertToUserTeamID(awayTeamID);

				gLoader.awayTeamInfo.userID				= awayTeamID;
				gLoader.awayTeamInfo.teamID				= awayTeamID;
				dLoader.awayTeamData.userID				= awayTeamID;
				dLoader.awayTeamData.teamID				= awayTeamID;
				// A side counts as the user's either when it is the user's team or, in an all-star
				// game, when it is the user's all-star team.
				dLoader.awayTeamData.isUserTeam			= seasonMgr.IsUserTeam(awayTeamID) || (dLoader.isAllStar && awayTeamID == seasonMgr.userAllStarTeamID);

				int		homeTeamID						= reader.ReadInt32();
				homeTeamID								= seasonMgr.ConvertToUserTeamID(homeTeamID);

				gLoader.homeTeamInfo.userID				= homeTeamID;
				gLoader.homeTeamInfo.teamID				= homeTeamID;
				dLoader.homeTeamData.userID				= homeTeamID;
				dLoader.homeTeamData.teamID				= homeTeamID;
				dLoader.homeTeamData.isUserTeam			= seasonMgr.IsUserTeam(homeTeamID) || (dLoader.isAllStar && homeTeamID == seasonMgr.userAllStarTeamID);

				gLoader.playInningType					= (Match.InningType)reader.ReadByte();
				gLoader.playInning						= reader.ReadByte();
				// The play type defaults to the season's own and is changed below only in Play
				// mode.
				Match.PlayType fieldPlayType			= seasonMgr.playType;

				// In Play mode, as at the start (DataManager.AdjustPlayType), the user only plays
				// certain half-innings. Before passInning the whole game is simulated, the All style
				// as AllAuto, which hands the user his side at passInning. With Attack style,
				// half-innings where the user's team is fielding are simulated. With Defense style,
				// half-innings where the user's team is batting are simulated. Top means the away
				// team bats, so a home user with Attack is simulated in the Top half.
				if (seasonMgr.playType == Match.PlayType.Play)
				{
					// For example, with passInning 5, innings 1 to 4 are simulated, and from
					// inning 5 the style rules below decide.
					if (gLoader.playInning < seasonMgr.passInning)
					{
						fieldPlayType = Match.PlayType.Simul;
						if (dLoader.playStyle == Match.PlayStyle.All) dLoader.playStyle = Match.PlayStyle.AllAuto;
					}
					else
					{
						switch (seasonMgr.playStyle)
						{
							case Match.PlayStyle.Attack:
								if (dLoader.homeTeamData.isUserTeam	&&	gLoader.playInningType == Match.InningType.Top)		fieldPlayType = Match.PlayType.Simul;
								if (dLoader.awayTeamData.isUserTeam	&&	gLoader.playInningType != Match.InningType.Top)		fieldPlayType = Match.PlayType.Simul;
								break;

							case Match.PlayStyle.Defense:
								if (dLoader.homeTeamData.isUserTeam	&&	gLoader.playInningType != Match.InningType.Top)		fieldPlayType = Match.PlayType.Simul;
								if (dLoader.awayTeamData.isUserTeam	&&	gLoader.playInningType == Match.InningType.Top)		fieldPlayType = Match.PlayType.Simul;
								break;
						}
					}
				}

				gLoader.playType						= fieldPlayType;
				// The match module type follows the play type chosen for this half-inning, not the
				// season setting.
				seasonMgr.matchDataMgr.SetModuleType(Season.Utility.GetModuleType(fieldPlayType));
				if (dLoader.isAllStar) seasonMgr.RegLoad(); // the person's stored play options again for his next games
				gLoader.outCount						= reader.ReadByte();
				gLoader.strikeCount						= reader.ReadByte();
				gLoader.ballCount						= reader.ReadByte();

				// Each inning score entry is a byte inning, a byte type and an Int16 score. Types
				// other than Top and Bottom are read and discarded.
				int inningScoreCount					= reader.ReadInt16();

				for (int i = 0; i < inningScoreCount; i++)
				{
					int			inningIndex				= reader.ReadByte();		// inning
					int			inningType				= reader.ReadByte();		// type : Match.InningType
					int			score					= reader.ReadInt16();		// score

					switch ((Match.InningType)inningType)
					{
						case Match.InningType.Top:		gLoader.awayTeamInfo.inningScore.Add(new Match.xInningScore(inningIndex, score));	break;
						case Match.InningType.Bottom:	gLoader.homeTeamInfo.inningScore.Add(new Match.xInningScore(inningIndex, score));	break;
					}
				}

				
				// The calls below must stay in this order, because each helper reads its own
				// count-prefixed block. The staff and staff-skill helpers read their full blocks
				// but keep nothing in an all-star game.
				OnRead_A_SEASON_ONGAME_STAFF(reader,						out dLoader.awayTeamData.staffs, ref dLoader);
				OnRead_A_SEASON_ONGAME_STAFF(reader,						out dLoader.homeTeamData.staffs, ref dLoader);
				OnRead_A_SEASON_ONGAME_STAFF_OP(reader,			ref gLoader.awayStaffSkill, ref dLoader);
				OnRead_A_SEASON_ONGAME_STAFF_OP(reader,			ref gLoader.homeStaffSkill, ref dLoader);
				OnRead_A_SEASON_ONGAME_P_LIST(reader,						out dLoader.awayTeamData.players);
				OnRead_A_SEASON_ONGAME_P_LIST(reader,						out dLoader.homeTeamData.players);
				OnRead_A_SEASON_ONGAME_SYNERGY(reader,			ref dLoader.awayTeamData.synergyIDs);
				OnRead_A_SEASON_ONGAME_SYNERGY(reader,			ref dLoader.homeTeamData.synergyIDs);
				OnRead_A_SEASON_ONGAME_P_CHANGE(reader,						out gLoader.awayTeamInfo.changeDatas);
				OnRead_A_SEASON_ONGAME_P_CHANGE(reader,						out gLoader.homeTeamInfo.changeDatas);
				OnRead_A_SEASON_ONGAME_P_STAT(reader,			ref dLoader.awayTeamData.players);
				OnRead_A_SEASON_ONGAME_P_STAT(reader,			ref dLoader.homeTeamData.players);
				// Records are read as away pitchers, away batters, home pitchers, then home
				// batters.
				OnRead_A_SEASON_ONGAME_P_RECORD(reader,						out gLoader.awayTeamInfo.pitcherRecords);
				OnRead_A_SEASON_ONGAME_P_RECORD(reader,						out gLoader.awayTeamInfo.batterRecords);
				OnRead_A_SEASON_ONGAME_P_RECORD(reader,						out gLoader.homeTeamInfo.pitcherRecords);
				OnRead_A_SEASON_ONGAME_P_RECORD(reader,						out gLoader.homeTeamInfo.batterRecords);

				// A streak block is present only for a side flagged as the user's team, so there
				// can be zero, one or two such blocks.
				if(dLoader.awayTeamData.isUserTeam == true)
					OnRead_A_SEASON_ONGAME_P_STREAK(reader,					out gLoader.awayTeamInfo.streakRecords);
				
				if(dLoader.homeTeamData.isUserTeam == true)
					OnRead_A_SEASON_ONGAME_P_STREAK(reader,					out gLoader.homeTeamInfo.streakRecords);

				// The game situation is read before the runners on first, second and third base.
				OnRead_A_SEASON_ONGAME_SITUATION(reader,					out gLoader.gameSituation);
				OnRead_A_SEASON_ONGAME_RUNNER(reader,						out gLoader.runner_01base);
				OnRead_A_SEASON_ONGAME_RUNNER(reader,						out gLoader.runner_02base);
				OnRead_A_SEASON_ONGAME_RUNNER(reader,						out gLoader.runner_03base);

				// The win, loss and save pitcher ids are read in that order.
				gLoader.winPitcherID									= reader.ReadInt32();
				gLoader.losePitcherID									= reader.ReadInt32();
				gLoader.savePitcherID									= reader.ReadInt32();

				// The uniform blocks, away then home, are followed by the occupied-stadium id,
				// which is the last field read.
				OnRead_A_SEASON_ONGAME_UNIFORM(reader,		ref dLoader.awayTeamData);
				OnRead_A_SEASON_ONGAME_UNIFORM(reader,		ref dLoader.homeTeamData);
				OnRead_A_SEASON_ONGAME_OCCUPY(reader,		ref dLoader);

				// The stadium and the designated-hitter rule both come from the home team.
				dLoader.gameInning			= Season.Utility.gamePlayInning;
				dLoader.stadiumID			= Season.Utility.GetSeasonMatchStadiumID(homeTeamID, null);
				dLoader.isWithDH			= Manage.Utility.IsWithDHFromTeamID(homeTeamID);

				dLoader.LOG_GameInfo();
				dLoader.LOG_TeamInfo();

				gLoader.LOG_GameInfo();
				gLoader.LOG_TeamInfo();
				gLoader.LOG_RunnerInfo();
				gLoader.LOG_GameRecords();

				Match.DataManager matchDataMgr			= seasonMgr.matchDataMgr;
				// The game loader and mode info are applied only when match data initialisation
				// succeeds; a failure logs and breaks.
				bool matchDataInit = dLoader.ApplyMatchData(matchDataMgr, seasonMgr.seasonLevel);

				if (matchDataInit)
				{
					matchDataMgr.ApplyGameLoader(gLoader);
					matchDataMgr.ApplyGameModeInfo(SeasonModeInfo.MakeModeInfo(seasonMgr, awayTeamID, homeTeamID));

					if (dLoader.isAllStar)
					{
						OnCorrectAllStarTeamInfo(awayTeamID, homeTeamID);
					}

					// When the game has already ended and this is not a quick play, both player
					// lists are copied into the game loader so the result can be applied. On
					// success the status becomes MatchFinish and Result(0, 1001) is returned
					// instead of the status byte.
					if (gLoader.IsGameEnd() && !seasonMgr.isQuickPlay)
					{
						gLoader.homeTeamInfo.players = new List<Match.xPlayerData>(dLoader.homeTeamData.players.Count);
						foreach (Match.xPlayerData data in dLoader.homeTeamData.players)
							gLoader.homeTeamInfo.players.Add(data);

						gLoader.awayTeamInfo.players = new List<Match.xPlayerData>(dLoader.awayTeamData.players.Count);
						foreach (Match.xPlayerData data in dLoader.awayTeamData.players)
							gLoader.awayTeamInfo.players.Add(data);

						if (gLoader.ApplyMatchResult(matchDataMgr))
						{
							seasonMgr.OnStatus(SeasonStatus.MatchFinish);
							return new Result(0, 1001);
						}
					}
					else if (!matchDataMgr.isQuickPlay)
					{
						// Rank info is built from each side's top 5 players, followed by season
						// player records. Any failure logs an error and calls Debug.Break.
						if (!Season.Utility.BuildPlayerRecRankInfo(matchDataMgr, FieldType.Away, 5) || !Season.Utility.BuildPlayerRecRankInfo(matchDataMgr, FieldType.Home, 5))
						{
							Debug.LogError("!!!--ERROR--!!!");
							Debug.Break();
						}

						if (!Season.Utility.BuildSeasonPlayerRecords(matchDataMgr, FieldType.Away) || !Season.Utility.BuildSeasonPlayerRecords(matchDataMgr, FieldType.Home))
						{
							Debug.LogError("!!!--ERROR--!!!");
							Debug.Break();
						}
					}
				}
				else
				{
					Debug.LogError("!!!--ERROR--!!!");
					Debug.Break();
				}
			}

			return new Result(result);
		}

		/// <summary>
		/// Reads four Int32 deck ids into data in a fixed order.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_TEAMDECK(PacketRead reader, ref TeamDeck.IDs data)
		{
			data.SetDeckID((reader.ReadInt32()));	// pitcher
			data.SetDeckID((reader.ReadInt32()));	// catcher
			data.SetDeckID((reader.ReadInt32()));	// captain
			data.SetDeckID((reader.ReadInt32()));	// 슬롯 보유 개수 제한
		}

		/// <summary>
		/// The block starts with a byte count. Each player then carries its fields, exactly six
		/// equipment entries of an Int32 and two bytes each, and four position bytes.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_P_LIST(PacketRead reader, out List<Match.xPlayerData> list)
		{
			int count = reader.ReadByte();

			list = new List<Match.xPlayerData>(count);

			for (int i = 0; i < count; i++)
			{
				Match.xPlayerData data = new Match.xPlayerData();

				data.uniqueID				= reader.ReadInt32();		// 유니크 ID
				data.playerID				= reader.ReadInt32();		// 피셜 ID
				data.enchant				= reader.ReadByte();		// 강화
				data.skillID				= reader.ReadInt32();		// COMBI || 고유 스킬 ID
				data.exp					= reader.ReadInt32();		// 경험치
				data.isRental				= 0 < reader.ReadByte() ? true : false;
				data.breakValue				= reader.ReadByte();		// 돌파 값
				data.breakTeamName			= reader.ReadString();		// 돌파 팀 이름
				data.staminaScaling			= reader.ReadUInt16();		// 지구력 scaling (0 ~ 1000)	
				data.condition				= reader.ReadByte();		// 컨디션 : ConditionState

				data.listEquipData			= new List<Match.xEquipData>();
				for (int k = 0; k < 6; ++k)
					data.listEquipData.Add(new Match.xEquipData(reader.ReadInt32(), reader.ReadByte(), reader.ReadByte()));

				data.pitcher_pos			= reader.ReadByte();		// 포지션: PlayerPosition
				data.pitcher_idx			= reader.ReadByte();		// 포지션: 인덱스
				data.batter_pos				= reader.ReadByte();		// 포지션: PlayerPosition
				data.batter_idx				= reader.ReadByte();		// 포지션: 인덱스

				// A uniqueID of 0 falls back to playerID. Later lookups by uniqueID, such as the
				// stat rows, can then still find the player.
				if (data.uniqueID == 0)
					data.uniqueID = data.playerID;

				list.Add(data);
			}
		}

		/// <summary>
		/// Applies stat bonus rows of a uniqueID, a type byte and a value byte to players already
		/// in the list.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_P_STAT(PacketRead reader, ref List<Match.xPlayerData> list)
		{
			int count = reader.ReadByte();

			Match.xPlayerData addData = null;

			for (int i = 0; i < count; i++)
			{
				int uniqueID = reader.ReadInt32();
				int type = reader.ReadByte();
				int value	= reader.ReadByte();

				// Consecutive stat rows usually target the same player, so the list is searched
				// only when the uniqueID changes. Rows for an ID not in the list are dropped.
				if (addData == null || addData.uniqueID != uniqueID)
				{
					addData = null;
					// The search does not stop at a match, so if the list has duplicate uniqueIDs
					// the last one wins. For example, rows for A, A, B search the list once for A
					// and once for B.
					foreach (Match.xPlayerData data in list)
					{
						if (data.uniqueID == uniqueID)
						{
							addData		= data;
						}
					}
				}
				
				if (addData != null)
				{
					addData.SetAddStat(type, value);
				}
			}

		}

		/// <summary>
		/// Each substitution is a sequence number, the outgoing player id and the incoming player
		/// id, all Int32. More than one entry is sorted with xChangeData.Compare.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_P_CHANGE(PacketRead reader, out List<Match.xChangeData> list)
		{
			int count = reader.ReadByte();

			list = new List<Match.xChangeData>(count);

			for (int i = 0; i < count; i++)
			{
				Match.xChangeData		data			= new Match.xChangeData();

				data.seqNO								= reader.ReadInt32();
				data.outPlayerID						= reader.ReadInt32();
				data.inPlayerID							= reader.ReadInt32();

				list.Add(data);
			}

			// 교체가 2개 이상이면 정렬
			if (1 < count)
			{
				list.Sort(Match.xChangeData.Compare);
			}
		}
		
		/// <summary>
		/// The same block layout is used for both pitcher and batter records: an Int32 player id,
		/// then position and order bytes.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_P_RECORD(PacketRead reader, out List<Match.xPlayerRecord> list)
		{
			int count = reader.ReadByte();

			list = new List<Match.xPlayerRecord>(count);

			for (int i = 0; i < count; i++)
			{
				int playerID = reader.ReadInt32();
				int position = reader.ReadByte();
				int	orderIndex = reader.ReadByte();

				list.Add(new Match.xPlayerRecord(playerID, position, orderIndex));
			}
		}

		/// <summary>
		/// The max and current streak values are each read as UInt16.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_P_STREAK(PacketRead reader, out List<Match.xStreakRecord> list)
		{
			int count = reader.ReadByte();

			list = new List<Match.xStreakRecord>(count);

			for (int i = 0; i < count; i++)
			{
				int playerID	= reader.ReadInt32();
				int record		= reader.ReadByte();
				int max			= reader.ReadUInt16();
				int current		= reader.ReadUInt16();

				list.Add(new Match.xStreakRecord(playerID, record, new StreakRecord.Value(max, current)));
			}
		}

		/// <summary>
		/// Every entry is registered with Happend, and the situation is sorted once after all of
		/// them are read.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_SITUATION(PacketRead reader, out Match.GameSituation data)
		{
			int count = reader.ReadByte();

			data = new Match.GameSituation(count);

			for (int i = 0; i < count; i++)
			{
				Match.GameSituationInfo index = new Match.GameSituationInfo();

				index.sequence = reader.ReadInt32();
				index.playerID = reader.ReadInt32();
				index.inning = reader.ReadByte();
				index.inningType = (Match.InningType)reader.ReadByte();
				index.situation = (Match.GameSituationType)reader.ReadByte();
				index.enchant = reader.ReadByte();
				index.limitBreak = reader.ReadByte();
				index.position = (PlayerPosition)reader.ReadByte();
				index.index = reader.ReadByte();
				index.overall = reader.ReadByte();
				index.extraValue = reader.ReadByte();

				data.Happend(index);
			}

			data.Sort();
		}

		/// <summary>
		/// Ids are appended to whatever data already holds; the list is not cleared first.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_SYNERGY(PacketRead reader, ref Synergy.IDs data)
		{
			int count = reader.ReadByte();

			for (int i = 0; i < count; ++i)
			{
				data.Add(reader.ReadInt32());
			}
		}

		/// <summary>
		/// Reads each staff member in full, so the stream stays aligned in an all-star game even
		/// though nothing is kept then.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_STAFF(PacketRead reader, out List<Match.xStaffData> list, ref Match.DataLoader xLoader)
		{
			byte count = reader.ReadByte();
			list = new List<Match.xStaffData>(count);

			for (int p = 0; p < count; p++)
			{
				Match.xStaffData data = new Match.xStaffData();

				data.uniqueID = reader.ReadInt32();
				data.staffID = reader.ReadInt32();
				data.grade = reader.ReadByte();

				data.enchantDeckID = reader.ReadInt32();

				data.skillIDs = new int[2];
				data.skillIDs[0] = reader.ReadInt32();
				data.skillIDs[1] = reader.ReadInt32();

				data.addStat = new int[StaffStat.Max];
				for (int s = 0; s < StaffStat.Max; s++)
				{
					// The CheeringMotion stat is not on the wire and stays 0, so each staff member
					// carries StaffStat.Max minus one stat bytes.
					if (s == StaffStat.CheeringMotion)		continue;
					data.addStat[s] = reader.ReadByte();
				}

				if (xLoader.isAllStar == false)	list.Add(data);
			}
		}

		/// <summary>
		/// Each skill log is four Int32 values. They are read even in an all-star game, where none
		/// is kept.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_STAFF_OP(PacketRead reader, ref Match.xStaffSkillData data, ref Match.DataLoader xLoader)
		{
			int count = reader.ReadByte();
			for (int i = 0; i < count; i++)
			{
				int ticketID = reader.ReadInt32();
				int staffSkillID = reader.ReadInt32();
				int staffID = reader.ReadInt32();
				int currentTime = reader.ReadInt32();

				Match.xStaffSkillLog ssl = new Match.xStaffSkillLog();
				ssl.ticketID = ticketID;
				ssl.staffSkillID = staffSkillID;
				ssl.staffID = staffID;
				ssl.currentTime = currentTime;
				if (xLoader.isAllStar == false)	data.skillLogs.Add(ssl);
			}
		}

		private static void OnRead_A_SEASON_ONGAME_RUNNER(PacketRead reader, out Match.xRunnerData data)
		{
			int uniqueID = reader.ReadInt32();			// Unique ID
			int runTeamID = reader.ReadInt32();			// Run 선수 팀 || 0(없음), > 0
			// Both Int32 values are passed as received to xRunnerData.
			data = new Match.xRunnerData(uniqueID, runTeamID);
		}

		private static void OnRead_A_SEASON_ONGAME_UNIFORM(PacketRead reader, ref Match.xTeamLoadData team)
		{
			// The uniform id is read even when team is null, so the next block still starts in the
			// right place.
			int teamUniformID = reader.ReadInt32();

			if (team != null)
			{
				// The away and home game uniforms are derived from the spec id and the team id.
				team.teamUniformID = Manage.Utility.GetUniformSpecID(teamUniformID);
				team.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, team.teamUniformID, team.teamID);
				team.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, team.teamUniformID, team.teamID);
			}
		}

		private static void OnRead_A_SEASON_ONGAME_OCCUPY(PacketRead reader, ref Match.DataLoader xLoader)
		{
			int occupyStadiumID = reader.ReadInt32();

			if (xLoader != null)
			{
				// When the away side is not the user's, the stadium goes to the home side, even if
				// neither side is flagged as the user's team.
				if (xLoader.awayTeamData.isUserTeam == true)	xLoader.awayTeamData.occupyStadiumID = occupyStadiumID;
				else											xLoader.homeTeamData.occupyStadiumID = occupyStadiumID;
			}
		}

		// -----------------------------------------------------------------
		// Request Reward [SEASON]
		// -----------------------------------------------------------------
		public static Result OnSend_R_SEASON_REWARD()
		{
			// 플레이어 보상 요청전 보상자들에 대한 새로간 정보 갱신
			if (!seasonMgr.RefreshAwardPlayers(true))
			{
				// A failed refresh logs an error and calls Debug.Break, but the request still goes
				// on.
				Debug.LogError("!!!--ERROR--!!!");
				Debug.Break();
			}

			List<Season.PlayerAwardInfo> playerAwardInfos = null;
			// A failed gather is only logged. Both the refresh and the gather happen before the
			// lock, so neither leaves the protocol locked.
			if (!seasonMgr.playerAwardMgr.GatherAwardPlayers(out playerAwardInfos))
			{
				Debug.LogError("[SEASON] award player(s) isn't exists!");
			}

			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_REWARD))
				return Result.Locked;

			WaitingUI.Active(true, true, null);

			PacketWriter	writer		= netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_REWARD, PACKET_ENCRYPT_TYPE.pET_AES);

			// Each award is written as a type byte, a ranking byte, the player id at its declared
			// type, and the season team id as a byte.
			writer.Serialize((byte)playerAwardInfos.Count);
			
			foreach (Season.PlayerAwardInfo awardInfo in playerAwardInfos)
			{
				// convert to key value
				writer.Serialize((byte)awardInfo.type);
				writer.Serialize((byte)awardInfo.ranking);
				writer.Serialize(awardInfo.playerID);
				writer.Serialize((byte)seasonMgr.ConvertToSeasonTeamID(awardInfo.teamID));

				Debug.LogFormat("[SEASON] AWRAD: {0} {1} {2}", awardInfo.type.ToString(), awardInfo.playerID, awardInfo.teamID);
			}

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_SEASON_REWARD(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_REWARD);
			WaitingUI.Active(false, true, null);

			byte result = reader.ReadByte();

			if (result == 0)
			{
				// The season step the server sends is applied after the reward data is stored.
				byte resultSeasonStep = reader.ReadByte();

				Season.ProvidedRewardInfo providedRewardInfo = seasonMgr.rewardInfo.providedRewardInfo;

				// The four summary rewards are stored in the season manager's provided reward
				// info.
				providedRewardInfo.seasonMVP = reader.ReadInt32();
				providedRewardInfo.seasonRank = reader.ReadInt32();
				providedRewardInfo.goldenGlove = reader.ReadInt32();
				providedRewardInfo.playerRecord = reader.ReadInt32();

				byte totalCount = reader.ReadByte();
				// Item units are appended to the existing rewardItems list, which is not cleared
				// first.
				for (int i = 0; i < totalCount; ++i)
				{
					int type = reader.ReadInt32();
					int quantity = reader.ReadInt32();
					providedRewardInfo.rewardItems.Add(new ItemUnit(type, quantity));
				}

				Debug.LogFormat("[SEASON] reward : {0}", providedRewardInfo.ToString());

				// The status becomes Result first, and then the season advances with round number
				// 0.
				seasonMgr.OnStatus(SeasonStatus.Result);
				seasonMgr.Next((SeasonSeries)resultSeasonStep, 0, false);
			}

			return new Result(result);
		}
	}
}
