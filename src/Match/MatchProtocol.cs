/*
 * Translates the match traffic of a networked baseball game between packets and the shared game
 * objects. Inbound packets enter through OnRecvMessageAx, which switches on the protocol type and
 * hands the PacketRead to one Recv_ handler. Each handler reads its fields in a fixed order and
 * writes them into gameInfo, the teams, the player and defense AI managers, or the game state
 * machine. Outbound OnSend_ methods get a PacketWriter from netMgr, serialize fields in a fixed
 * order and send. Most action senders first check isAttackControl or isDefenseControl, and several
 * also require a given game state, so they send only when the local client controls or runs AI for
 * that side.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    /// <summary>
    /// Keeps no fields of its own. Every handler reads and writes state through the accessor
    /// properties below, and those properties look the objects up again on each use.
    /// </summary>
    public class MatchProtocol
    {
        #region Singleton 
        /// <summary>
        /// Fetched from the NetworkManager singleton on each access. Every send starts with
        /// netMgr.PacketEx, which returns a writer for one protocol type and one encryption mode.
        /// </summary>
        public NetworkManager netMgr
        {
            get
            {
                return Singleton<NetworkManager>.Inst; 
            }
        }

        /// <summary>
        /// Resolved through Match.Instance on each access, and every accessor below goes through
        /// it. They all therefore follow whatever game manager Match holds at the moment of the
        /// call.
        /// </summary>
        protected GameManager gameMgr
        {
            get { return Match.Instance.gameMgr; }
        }
        protected GameInterface gameInterface
        {
            get { return gameMgr.gameInterface; }
        }
        protected PlayerManager playerMgr
        {
            get { return gameMgr.playerMgr; }
        }
        protected GameInfo gameInfo
        {
            get { return gameMgr.gameInfo; }
        }
        /// <summary>
        /// Read from gameMgr on every use rather than cached. After gameMgr.ChangeInning, the
        /// handlers below see whichever team gameMgr then reports for the defending role.
        /// </summary>
        protected Team defenseTeam
        {
            get { return gameMgr.defenseTeam; }
        }
        /// <summary>
        /// Read from gameMgr on every use, like defenseTeam. The two need no manual swap when the
        /// half-inning flips.
        /// </summary>
        protected Team attackTeam
        {
            get { return gameMgr.attackTeam; }
        }
        #endregion

        #region AUTO
        /// <summary>
        /// Gates the attack-side senders. It is true only in a network game where attackTeam
        /// reports isControl or isAI. Offline it is always false, so every sender guarded by it
        /// does nothing.
        /// </summary>
        bool isAttackControl
        {
            get
            {
                // An offline match never sends, whatever the team flags say.
                if (gameMgr.isNetworkGame == false) return false;

                // Both flags false blocks the send, and either flag alone is enough to allow it.
                if (gameMgr.attackTeam.isControl == false &&
                    gameMgr.attackTeam.isAI == false)
                    return false;

                return true;
            }
        }
        /// <summary>
        /// Mirrors isAttackControl for the defending team. The pitching, ball count, fielding, tag,
        /// formation, error and situation senders are gated on it.
        /// </summary>
        bool isDefenseControl
        {
            get
            {
                if (gameMgr.isNetworkGame == false)
                    return false;

                if (gameMgr.defenseTeam.isControl == false &&
                    gameMgr.defenseTeam.isAI == false)
                    return false;

                return true;
            }
        }
        #endregion

        #region RECV
        /// <summary>
        /// Dispatches one inbound packet by type to the handler that consumes the reader. It
        /// returns true after any listed type and false for any other, reading nothing in that
        /// case.
        /// </summary>
        public bool OnRecvMessageAx(PROTOCOL_TYPE_AX pType, PacketRead reader)
        {
            switch (pType)
            {
                case PROTOCOL_TYPE_AX.E_MATCH_STATUS : Recv_E_MATCH_STATUS(reader); break;
                case PROTOCOL_TYPE_AX.E_PLAYER_STATUS : Recv_E_PLAYER_STATUS(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_INFO : Recv_E_MATCH_INFO(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION : Recv_E_MATCH_BATTER_ADMISSION(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO : Recv_E_MATCH_RUNNER_INFO(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT : Recv_E_MATCH_BALL_COUNT(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW : Recv_E_MATCH_PREPARE2THROW(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW_PITCHER_COMPLETE : Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_THROW : Recv_E_MATCH_THROW(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_THROWEND : Recv_E_MATCH_THROWEND(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_BUNT : Recv_E_MATCH_BUNT(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_SWING : Recv_E_MATCH_SWING(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_HIT : Recv_E_MATCH_HIT(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_BASE_REACH : Recv_E_MATCH_ATTACKER_BASE_REACH(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_CHANGE_TOBASE : Recv_E_MATCH_ATTACKER_CHANGE_TOBASE(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_RUN_TO_BASE : Recv_E_MATCH_DEFENDER_RUN_TO_BASE(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_THROW : Recv_E_MATCH_DEFENDER_THROW(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_REACH : Recv_E_MATCH_DEFENDER_BASE_REACH(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_TAG : Recv_E_MATCH_DEFENDER_BASE_TAG(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_LEAD : Recv_E_MATCH_LEAD(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_SWITCH_DEFFORM : Recv_E_MATCH_SWITCH_DEFFORM(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_PAUSE : Recv_E_MATCH_PAUSE(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_INNING_CHANGE : Recv_E_MATCH_INNING_CHANGE(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_PLAYER_CHANGE : Recv_E_MATCH_PLAYER_CHANGE(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE : Recv_E_MATCH_GAME_SCORE(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_EMOTICON : Recv_E_MATCH_EMOTICON(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_SITUATION : Recv_E_MATCH_SITUATION(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_TEAM_ADJUST : Recv_E_MATCH_TEAM_ADJUST(reader); break;
                case PROTOCOL_TYPE_AX.E_MATCH_TAG: Recv_E_MATCH_TAG(reader); break;
                case PROTOCOL_TYPE_AX.E_BM_USER_OUT : Recv_E_BM_USER_OUT(reader); break;
                case PROTOCOL_TYPE_AX.E_STAFF_OPERATION : Recv_E_STAFF_OPERATION(reader); break;
                case PROTOCOL_TYPE_AX.E_STAFF_OPERATION_REFRESH : Recv_E_STAFF_OPERATION_REFRESH(reader); break;
                // The enum member is used as spelled, and it routes to the watcher chat handler.
                case PROTOCOL_TYPE_AX.E_WATCHER_CAHT: Recv_E_WATCHER_CHAT(reader); break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        /// <param name="status"></param> 
        public void OnSend_N_MATCH_STATUS(MatchStatus status)
        {
            // The local status is stored before the packet is built, so gameInfo shows the new
            // status at once, whatever the server answers.
            gameInfo.matchStatus = status;

            PacketWriter payload = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_STATUS, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The status travels as a single byte, so MatchStatus values must fit in 0 to 255.
            payload.Serialize((byte)status);
             payload.SendPacketAx(false);
        }

        /// <summary>
        /// Receive from Server
        /// </summary>
        /// <param name="reader"></param>
        void Recv_E_MATCH_STATUS(PacketRead reader)
        {
            // The byte is read before the Max check, so the reader is consumed even when the
            // packet is then ignored.
            MatchStatus state = (MatchStatus)reader.ReadByte();

            // Once the local status is Max, every later status packet is dropped, and neither
            // gameInfo nor the state machine changes.
            if (gameInfo.matchStatus == MatchStatus.Max)
                return;

            gameInfo.matchStatus = state;

            switch (gameInfo.matchStatus)
            {
                // Start is echoed back to the server through OnSend_N_MATCH_STATUS, which also
                // stores Start locally again.
                case MatchStatus.Start:
                    {
                        OnSend_N_MATCH_STATUS(MatchStatus.Start); 
                    }
                    break;
                // Intro, PlayerStatusView and TurnEnd each force a matching game state. A status
                // that is not listed only updates gameInfo.matchStatus.
                case MatchStatus.Intro:
                    {  
                        gameMgr.SetGameState(StateType.MatchInfo, true);
                    }
                    break;
                case MatchStatus.PlayerStatusView:
                    {
                        gameMgr.SetGameState(StateType.PlayerStatusView, true);
                    }
                    break;

                case MatchStatus.TurnEnd:
                    {
                        gameMgr.SetGameState(StateType.TurnEnd, true);
                    }
                    break;

                // Outside the tutorial, a walk-off win or draw goes to WalkOff with the second
                // argument false, and any other ending goes to GameEnd. The tutorial always goes
                // to GameEnd.
                case MatchStatus.End:
                    {
                        if (gameMgr.isTutorial == false)
                        {
                            if (gameMgr.IsWalkOff_Win() || gameMgr.IsWalkOff_Draw())
                                gameMgr.SetGameState(StateType.WalkOff, false);
                            else
                                gameMgr.SetGameState(StateType.GameEnd, true);
                        }
                        else
                            gameMgr.SetGameState(StateType.GameEnd, true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reports this client's own player status as one byte. Unlike the action senders it has no
        /// control guard, so Recv_E_MATCH_INFO calls it for watchers and players alike.
        /// </summary>
        public void OnSend_N_PLAYER_STATUS(MatchPlayerStatus status)
        {
            PacketWriter payload = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_PLAYER_STATUS, PACKET_ENCRYPT_TYPE.pET_NONE);

            payload.Serialize((byte)status);
             payload.SendPacketAx(false);
        }

        /// <summary>
        /// Refreshes the watcher list and the statuses of both sides. It then sets each team's
        /// control type and decides whether this client is the main client, the one that calls
        /// OnSynchMatchState. Non-watching clients with isCreate false run the ONLY PLAYER rules.
        /// Watchers only set control types, and they leave the match when both sides are at Init.
        /// </summary>
        void Recv_E_PLAYER_STATUS(PacketRead reader)
        {
            #region PLAYER STATUS PARSE
            // Wire order: watch flag, create flag, home ID and status, away ID and status, watcher
            // count, then one Int32 ID and one flag byte per watcher.
            byte isWatch = reader.ReadByte();
            gameMgr.isWatch = isWatch == 1 ? true : false;
            // Any value other than 1 counts as false for both flags.
            bool isCreate = reader.ReadByte() == 1 ? true : false;
            int homeTeamID = reader.ReadInt32();
            MatchPlayerStatus homeTeamStatus = (MatchPlayerStatus)reader.ReadByte();
            int awayTeamID = reader.ReadInt32();
            MatchPlayerStatus awayTeamStatus = (MatchPlayerStatus)reader.ReadByte();

            // The watcher list is cleared before reading, so it always matches this packet. A
            // count of 0 leaves it empty.
            gameMgr.watcherInfo.Clear();
            byte watchCount = reader.ReadByte();
		    gameMgr.watcherInfo.SetObserver( watchCount);
		    for( int i=0; i<watchCount; i++ )
            {
                int watcherID = reader.ReadInt32();
                byte watcheFlag = reader.ReadByte();
                gameMgr.watcherInfo.Add(watcherID, watcheFlag);
            }


            // Statuses are stored on the teams before the control rules run. Later checks of
            // matchPlayerState, such as the one in Recv_E_MATCH_PLAYER_CHANGE, therefore see this
            // packet's values.
            gameMgr.homeTeam.matchPlayerState = homeTeamStatus;
            gameMgr.awayTeam.matchPlayerState = awayTeamStatus;
            #endregion


            #region ONLY PLAYER
            // Watchers and clients with isCreate set skip this whole block.
            if (!gameMgr.isWatch && !isCreate)
            {
                // In the NetworkAI module both teams are AI-run, and only the main client role is
                // decided here.
                if (gameMgr.curModuleType == PlayModuleType.NetworkAI)
                {
                    gameMgr.homeTeam.controlType = ControlType.AI;
                    gameMgr.awayTeam.controlType = ControlType.AI;

                    // While home is still at Init, Ready or Loading, the owner of home stops being
                    // main client. The away side is checked for the same states only when home has
                    // moved past them.
                    if( homeTeamStatus == MatchPlayerStatus.Init || 
                        homeTeamStatus == MatchPlayerStatus.Ready ||
                        homeTeamStatus == MatchPlayerStatus.Loading)
                    {
                        if(gameMgr.homeTeam.isMyTeam)
                             gameInfo.mainClient = false;
                    }
                    else if (awayTeamStatus == MatchPlayerStatus.Init ||
                             awayTeamStatus == MatchPlayerStatus.Ready ||
                             awayTeamStatus == MatchPlayerStatus.Loading)
                    {
                        if (gameMgr.awayTeam.isMyTeam)
                            gameInfo.mainClient = false;
                    }
                    else if (((int)homeTeamStatus == (int)MatchPlayerStatus.Init && awayTeamStatus == MatchPlayerStatus.Wait) ||
                             ((int)awayTeamStatus == (int)MatchPlayerStatus.Init && homeTeamStatus == MatchPlayerStatus.Wait))
                    {
                        OnSend_N_PLAYER_STATUS(MatchPlayerStatus.View);
                    }
                    else
                    {
                        // With both sides past the early states, the owner of home becomes main
                        // when home is Play or View, and otherwise the owner of away. For example,
                        // home Wait and away Play makes the away owner main.
                        if (homeTeamStatus == MatchPlayerStatus.Play ||
                            homeTeamStatus == MatchPlayerStatus.View)
                        {
                            gameInfo.mainClient = gameMgr.homeTeam.isMyTeam;
                        }
                        else
                        {
                            gameInfo.mainClient = gameMgr.awayTeam.isMyTeam;
                        }

                        // The main client pushes its state with OnSynchMatchState. Any other
                        // client enters Wait, unless it is already in StartWait.
                        if (gameInfo.mainClient)
                        {
                            gameMgr.OnSynchMatchState();
                        }
                        else
                        {
                            if (gameMgr.GetGameState() != StateType.StartWait)
                                gameMgr.SetGameState(StateType.Wait);
                        }
                    }
                }
                else
                {
                    // Outside NetworkAI a side is player-controlled only while its status is Play.
                    // Any other status makes that side AI and clears mainClient, which the
                    // branches below may set again.
                    if(homeTeamStatus == MatchPlayerStatus.Play)
                        gameMgr.homeTeam.controlType = ControlType.Player;
                    else
                    {
                        gameInfo.mainClient = false;
                        gameMgr.homeTeam.controlType = ControlType.AI;
                    }

                    if (awayTeamStatus == MatchPlayerStatus.Play)
                        gameMgr.awayTeam.controlType = ControlType.Player;
                    else
                    {
                        gameInfo.mainClient = false;
                        gameMgr.awayTeam.controlType = ControlType.AI;
                    }

                    // The home cases run first and the away cases after them. When both assign
                    // mainClient, the value from the away block is the one that remains.
                    if ( (int)homeTeamStatus == (int)MatchPlayerStatus.Init)
                    {
                        // With home at Init, the away owner becomes main and syncs if away is
                        // controlled or viewing. Otherwise, if away has moved past Init and Ready,
                        // this client reports Play.
                        if (gameMgr.awayTeam.isControl || awayTeamStatus == MatchPlayerStatus.View )
                        {
                            gameInfo.mainClient = gameMgr.awayTeam.isMyTeam;
                            gameMgr.OnSynchMatchState();
                        }
                        else if ( awayTeamStatus != MatchPlayerStatus.Init && 
                                  awayTeamStatus != MatchPlayerStatus.Ready) 
                            OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
                    }
                    else if (homeTeamStatus == MatchPlayerStatus.View)
                    { 
                        // With home viewing and away controlled, this client becomes main and
                        // syncs immediately.
                        if (gameMgr.awayTeam.isControl)
                        {
                            gameInfo.mainClient = true;
                            gameMgr.OnSynchMatchState();
                        }
                    }
                    else if (homeTeamStatus == MatchPlayerStatus.Wait)
                    {
                        // With home waiting, the away owner becomes main. A home owner whose state
                        // is still None is put into Wait.
                        if (gameMgr.awayTeam.isMyTeam)
                        {
                            gameInfo.mainClient = true;
                        }

                        if (gameMgr.homeTeam.isMyTeam && gameMgr.GetGameState() == StateType.None)
                        {
                            gameMgr.SetGameState(StateType.Wait);
                        }
                    }
                    else if (homeTeamStatus != MatchPlayerStatus.Play)
                    {
                        // Any other home status except Play hands the main role to the away owner.
                        if (gameMgr.awayTeam.isMyTeam)
                        {
                            gameInfo.mainClient = true;
                        }
                    }

                    // The away cases mirror the home ones with the two teams swapped.
                    if ((int)awayTeamStatus == (int)MatchPlayerStatus.Init )
                    {
                        if (gameMgr.homeTeam.isControl || homeTeamStatus == MatchPlayerStatus.View )
                        {
                            gameInfo.mainClient = gameMgr.homeTeam.isMyTeam;
                            gameMgr.OnSynchMatchState();
                        }
                        else if (homeTeamStatus != MatchPlayerStatus.Init && 
                                 homeTeamStatus != MatchPlayerStatus.Ready)
                            OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
                    }
                    else if (awayTeamStatus == MatchPlayerStatus.View)
                    {
                        if (gameMgr.homeTeam.isControl)
                        {
                            gameInfo.mainClient = true;
                            gameMgr.OnSynchMatchState();
                        }
                    }
                    else if (awayTeamStatus == MatchPlayerStatus.Wait)
                    {
                        if (gameMgr.homeTeam.isMyTeam)
                        {
                            gameInfo.mainClient = true;
                        }

                        if (gameMgr.awayTeam.isMyTeam && gameMgr.GetGameState() == StateType.None)
                        {
                            gameMgr.SetGameState(StateType.Wait);
                        }
                    }
                    else if (awayTeamStatus != MatchPlayerStatus.Play)
                    {
                        if (gameMgr.homeTeam.isMyTeam)
                        {
                            gameInfo.mainClient = true;
                        }
                    }

                    // Both sides viewing is settled last. The home owner becomes main and syncs,
                    // overriding whatever was chosen above.
                    if ( homeTeamStatus == MatchPlayerStatus.View && awayTeamStatus == MatchPlayerStatus.View)
                    {
                        gameInfo.mainClient = gameMgr.homeTeam.isMyTeam;
                        gameMgr.OnSynchMatchState();
                    }
                }
            }
            #endregion


            #region ONLY WATCH
            // Watchers use the same rule for control types as players, but they never take the
            // main role.
            if (gameMgr.isWatch)
            {
                if (gameMgr.curModuleType == PlayModuleType.NetworkAI)
                {
                    gameMgr.homeTeam.controlType = ControlType.AI;
                    gameMgr.awayTeam.controlType = ControlType.AI;
                }
                else
                {
                    if (homeTeamStatus == MatchPlayerStatus.Play)
                        gameMgr.homeTeam.controlType = ControlType.Player;
                    else
                        gameMgr.homeTeam.controlType = ControlType.AI;

                    if (awayTeamStatus == MatchPlayerStatus.Play)
                        gameMgr.awayTeam.controlType = ControlType.Player;
                    else
                        gameMgr.awayTeam.controlType = ControlType.AI;
                }

                // DISCONNECT OTHER CLIENT
                if ((int)homeTeamStatus == (int)MatchPlayerStatus.Init &&
                    ((int)awayTeamStatus == (int)MatchPlayerStatus.Init))
                {
                    // When both sides are back at Init, a watcher shows message 972014. When its
                    // timer ends, the watcher disconnects from ASERVER and loads the main menu.
                    MessageUI.Active(972014, 3f, true, false, null, true);
                    // The time passed is 3 multiplied by Time.timeScale; for example, a time scale
                    // of 0.5 passes 1.5.
                    MessageUI.main.SetActiveTime(Time.timeScale * 3f,
                    () =>
                    {
                        netMgr.Disconnect(SERVER_TYPE.ASERVER);
                        AppScene.Load(SceneType.MainMenuScene, true);
                    }, true);
                }
            }
            #endregion
        }

        /// <summary>
        /// Receive from Server
        /// </summary>
        /// <param name="reader"></param>
        void Recv_E_MATCH_INFO(PacketRead reader)
        {
            #region SELECT MATCH MODULE
            // Applies a full match snapshot, read strictly in wire order: watch flag, module,
            // status, pitch counts, batting orders, inning, ball counts, inning scores, four
            // record lists, two change lists, two staff skill lists, game totals and pause counts.
            // Players are created only after all of it is applied.
            byte isWatch = reader.ReadByte();
            gameMgr.isWatch = isWatch == 1 ? true : false;

            byte module = reader.ReadByte();
            // Module 1 switches to Network, or to NetworkView for a watcher, and reports View. Any
            // other value keeps the current module and reports Play.
            if (module == 1)
            {
                gameMgr.ChangeModule(gameMgr.isWatch ? PlayModuleType.NetworkView : PlayModuleType.Network);
                OnSend_N_PLAYER_STATUS(MatchPlayerStatus.View);
            }
            else
            {
                OnSend_N_PLAYER_STATUS(MatchPlayerStatus.Play);
            }
            #endregion

            #region MATCH STATUS
            gameInfo.matchStatus = (MatchStatus)reader.ReadByte();

            // A Ready match makes a player confirm Ready to the server, and every client enters
            // StartWait. Watchers skip the confirmation.
            if (gameInfo.matchStatus == MatchStatus.Ready)
            {
                if (gameMgr.isWatch == false)
                {
                    OnSend_N_MATCH_STATUS(MatchStatus.Ready);
                }

                gameMgr.SetGameState(StateType.StartWait);
            }
            #endregion

            #region PITCHER
            // Pitch counts come home then away, but batting orders come away then home. The reads
            // must keep exactly this order.
            int homePitcherCount = reader.ReadInt32();
            int awayPitcherCount = reader.ReadInt32();

            byte awayOrder = reader.ReadByte();
            byte homeOrder = reader.ReadByte();

            gameMgr.awayTeam.pitcher.playerBase.pitchCount = awayPitcherCount;
            gameMgr.awayTeam.SetBattingOrder(awayOrder);

            gameMgr.homeTeam.pitcher.playerBase.pitchCount = homePitcherCount;
            gameMgr.homeTeam.SetBattingOrder(homeOrder);
            #endregion

            #region INNING
            // The half is read before the inning number, although SetInning is applied before
            // SetInningType.
            InningType inningType = (InningType)reader.ReadByte();
            byte inning = reader.ReadByte();

            gameInfo.SetInning(inning);
            gameInfo.SetInningType(inningType);

            gameMgr.ChangeInning(inningType);
            #endregion

            #region COUNT
            byte outCount = reader.ReadByte();
            byte strikeCount = reader.ReadByte();
            byte ballCount = reader.ReadByte();

            gameInfo.SetOutCount(outCount);
            gameInfo.SetStrikeCount(strikeCount);
            gameInfo.SetBallCount(ballCount);
            #endregion

            // Both totals are zeroed because the loop below adds to them. For example, entries (1,
            // Top, 2), (2, Top, 1) and (1, Bottom, 3) give away 3 and home 3.
            gameInfo.gameScore.awayScore = 0;
            gameInfo.gameScore.homeScore = 0;

            #region SCORE
            short scoreSize = reader.ReadInt16();
            for (int i = 0; i < scoreSize; ++i)
            {
                // Each entry is an inning index byte, a half byte and the runs as Int16. A half
                // that is neither Top nor Bottom is read but not recorded.
                int scoreIndex = reader.ReadByte();
                int scoreType = reader.ReadByte();
                int scoreValue = reader.ReadInt16();

                switch ((InningType)scoreType)
                {
                    case InningType.Top:
                        gameInfo.gameScore.awayInningScore.SetScore(scoreIndex, scoreValue);
                        gameInfo.gameScore.awayScore += scoreValue;
                        break;
                    case InningType.Bottom:
                        gameInfo.gameScore.homeInningScore.SetScore(scoreIndex, scoreValue);
                        gameInfo.gameScore.homeScore += scoreValue;
                        break;
                }
            }
            #endregion

            #region PITCHER RECORD
            // Four lists follow in this order: home pitchers, home batters, away pitchers, away
            // batters. Each is a byte count, then an Int32 ID, a record type byte and a value byte
            // per entry.
            Player player = null;
            int index = 0;
            byte type = 0;
            byte value = 0;

            #region HOME
            byte recordSize = reader.ReadByte();
            for (int i = 0; i < recordSize; ++i)
            {
                 index = reader.ReadInt32();
                 type = reader.ReadByte();
                 value = reader.ReadByte();

                // An entry whose player is not found, or has no recorder, is skipped. Its fields
                // have already been read, so the stream stays aligned.
                player = gameMgr.homeTeam.FindPitcher(index);
                if (player != null && player.recorder != null)
                {
                    player.recorder.SetRecord((PitcherRecord.Type)type, value, false);
                }
            }
            #endregion

            #region HOME BATTER
            recordSize = reader.ReadByte();
            for (int i = 0; i < recordSize; ++i)
            {
                index = reader.ReadInt32();
                type = reader.ReadByte();
                value = reader.ReadByte();

                player = gameMgr.homeTeam.FindBatter(index);
                if (player != null && player.recorder != null)
                {
                    player.recorder.SetRecord((BatterRecord.Type)type, value);
                }
            }
            #endregion
             
            #region AWAY
            recordSize = reader.ReadByte();
            for (int i = 0; i < recordSize; ++i)
            {
                index = reader.ReadInt32();
                type = reader.ReadByte();
                value = reader.ReadByte();

                player = gameMgr.awayTeam.FindPitcher(index);
                if (player != null && player.recorder != null)
                {
                    player.recorder.SetRecord((PitcherRecord.Type)type, value, false);
                }
            } 
            #endregion

            #region AWAY BATTER
            recordSize = reader.ReadByte();
            for (int i = 0; i < recordSize; ++i)
            {
                index = reader.ReadInt32();
                type = reader.ReadByte();
                value = reader.ReadByte();

                player = gameMgr.awayTeam.FindBatter(index);
                if (player != null && player.recorder != null)
                {
                    player.recorder.SetRecord((BatterRecord.Type)type, value);
                }
            }
            #endregion
            #endregion

            #region PLAYER CHANGE
            #region AWAY TEAM
            // Away changes come before home changes here. Each entry is three Int32 values, and
            // ChangePlayer receives the second and the third.
            byte size = reader.ReadByte();
            for (int i = 0; i < size; ++i)
            {
                int playerID = reader.ReadInt32();
                int inPlayerID = reader.ReadInt32();
                int outPlayerID = reader.ReadInt32();

                gameMgr.awayTeam.ChangePlayer(inPlayerID, outPlayerID);
            }
            #endregion

            #region HOME TEAM
            size = reader.ReadByte();
            for (int i = 0; i < size; ++i)
            {
                int playerID = reader.ReadInt32();
                int inPlayerID = reader.ReadInt32();
                int outPlayerID = reader.ReadInt32();

                gameMgr.homeTeam.ChangePlayer(inPlayerID, outPlayerID);
            }
            #endregion
            #endregion

            #region STAFF SKILL
            // Staff skills come away first, then home. If the skill already holds the same ticket,
            // only its duration is refreshed. If the ticket differs, the skill is reserved under
            // the new ticket and the existing entry is passed to Optimize. An unknown skill ID is
            // ignored.
            size = reader.ReadByte();
            for (int i = 0; i < size; ++i)
            {
                int ticketID = reader.ReadInt32();
                int skillID = reader.ReadInt32();
                int staffID = reader.ReadInt32();
                int duration = reader.ReadInt32();

                StaffSkillInfo skill = gameMgr.awayTeam.sSkillMgr.Get(skillID);
                 
                if (skill != null)
                { 
                    if (skill.ticketID == ticketID)
                    {
                        skill.SetDuration(duration);
                    }
                    else
                    {
                        gameMgr.awayTeam.sSkillMgr.OnReserve(skillID, ticketID, duration);
                        gameMgr.awayTeam.sSkillMgr.Optimize(skill);  
                    }
                }
            }

            size = reader.ReadByte();
            for (int i = 0; i < size; ++i)
            {
                int ticketID = reader.ReadInt32();
                int skillID = reader.ReadInt32();
                int staffID = reader.ReadInt32();
                int duration = reader.ReadInt32();

                StaffSkillInfo skill = gameMgr.homeTeam.sSkillMgr.Get(skillID);

                if (skill != null)
                {
                    if (skill.ticketID == ticketID)
                    {
                        skill.SetDuration(duration);
                    }
                    else
                    {
                        gameMgr.homeTeam.sSkillMgr.OnReserve(skillID, ticketID, duration);
                        gameMgr.homeTeam.sSkillMgr.Optimize(skill);
                    }
                }
            }
            #endregion

            #region GAME RECORDER
            // Nine totals are read in a fixed order. ApplyPitchers receives the last three, with
            // zeros for its two remaining arguments.
            int gameHit = reader.ReadInt32();
            int gameHomerun = reader.ReadInt32();
            int gameBallK = reader.ReadInt32();
            int gameErrors = reader.ReadInt32();
            int gamestrickOut = reader.ReadInt32();
            int gameDP = reader.ReadInt32();
            int gamesHit = reader.ReadInt32();
            int gamesHomerun = reader.ReadInt32();
            int gamesBallK = reader.ReadInt32();

            gameMgr.gameRecorder.ApplyPitchers(gamesHit, gamesHomerun, gamesBallK, 0, 0);
            #endregion

            #region PAUSE COUNT
            // Pause allowances come home then away and replace the local counts outright.
            // Recv_E_MATCH_PAUSE, by contrast, can only lower them.
            int homePause = reader.ReadInt32();
            int awayPause = reader.ReadInt32();
            gameMgr.homeTeam.pauseCount = homePause;
            gameMgr.awayTeam.pauseCount = awayPause;
            #endregion
             
            #region CREATE PLAYER
            // Players are built last, after lineups, inning and changes are in place.
            // SetDefensePlayer follows CreateDefender, the same order used on every inning flip
            // below.
            playerMgr.CreatePitcher();
            playerMgr.CreateBatter();
            playerMgr.CreateDefender();
            gameMgr.defenseAIMgr.SetDefensePlayer();

            #endregion
        }

        /// <summary>
        /// Receive from Server
        /// </summary>
        /// <param name="reader"></param>
        void Recv_E_MATCH_BATTER_ADMISSION(PacketRead reader)
        {
            // Starts a new plate appearance. It reads the batter order, the batter's five counts
            // as UInt16, three runner IDs, the inning and the half, flips the inning if needed,
            // and ends in BatterAdmission.
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_BATTER_ADMISSION);

            byte batterOrder = reader.ReadByte();
            int bat = reader.ReadUInt16(); 
            int hit1 = reader.ReadUInt16();
            int hit2 = reader.ReadUInt16();
            int hit3 = reader.ReadUInt16();
            int homeRun = reader.ReadUInt16();

            int battOne = reader.ReadInt32();
            int battTwo = reader.ReadInt32();
            int battThree = reader.ReadInt32();

            byte inning = reader.ReadByte();

            InningType inningType = (InningType)reader.ReadByte();

            // A client still in ChangeInning is moved to ChangeInningEnd before any inning flip
            // below.
            if (gameMgr.GetGameState() == StateType.ChangeInning)
            {
                gameMgr.SetGameState(StateType.ChangeInningEnd, true);
            }

            // A half that differs from the local one runs the local inning flip. Both teams are
            // then cleared and the pitcher and fielders rebuilt, while the batter is handled
            // separately below.
            if (inningType != gameInfo.inningType)
            {
                gameInfo.ChangeInning();
                gameMgr.ChangeInning(inningType);

                attackTeam.ClearPlayer();
                defenseTeam.ClearPlayer();
                playerMgr.CreatePitcher();
                playerMgr.CreateDefender();
                gameMgr.defenseAIMgr.SetDefensePlayer();
            }

            // The inning number is assigned after any flip, so the packet's value wins over
            // whatever ChangeInning left.
            gameInfo.inning = inning;

            attackTeam.SetBattingOrder(batterOrder);

            // The old batter object is destroyed before runners are synced. The five counts below
            // go to attackTeam.curBatter as it stands after SetBattingOrder.
            gameMgr.playerMgr.DestoyPlayer(E_PLAYER_POSITION.ePP_BATTER);

            gameMgr.SynchRunner(battOne, battTwo, battThree);
            attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Bat, bat);
            attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Hit1, hit1);
            attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Hit2, hit2);
            attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Hit3, hit3);
            attackTeam.curBatter.recorder.SetRecord(BatterRecord.Type.Homerun, homeRun);
            // Commentary is told there is a home run on record whenever the count is above zero.
            gameMgr.commentaryMgr.m_bHomerun = homeRun > 0 ? true : false;

            gameMgr.SetGameState(StateType.BatterAdmission);
        }

        /// <summary>
        /// Receive from Server
        /// </summary>
        /// <param name="reader"></param>
        void Recv_E_MATCH_RUNNER_INFO(PacketRead reader)
        {
            // Uses the same inning handling as batter admission but does not touch the batter.
            // Only runner IDs, inning and half are carried.
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO);

            int battOne = reader.ReadInt32();
            int battTwo = reader.ReadInt32();
            int battThree = reader.ReadInt32();

            byte inning = reader.ReadByte();

            InningType inningType = (InningType)reader.ReadByte();

            if (inningType != gameInfo.inningType)
            {
                gameInfo.ChangeInning();
                gameMgr.ChangeInning(inningType);

                attackTeam.ClearPlayer();
                defenseTeam.ClearPlayer();
                playerMgr.CreatePitcher();
                playerMgr.CreateDefender();
                gameMgr.defenseAIMgr.SetDefensePlayer();
            }

            gameInfo.inning = inning;

            gameMgr.SynchRunner(battOne, battTwo, battThree);
        }

        /// <summary>
        /// Receive from Server
        /// </summary>
        /// <param name="reader"></param>
        void Recv_E_MATCH_BALL_COUNT(PacketRead reader)
        {
            // Fields arrive as out, strike and ball counts, then pitcher stamina as a byte and
            // pitch count as UInt16, then six pitcher record bytes.
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_BALL_COUNT );

            byte outCount = reader.ReadByte();
            byte strikeCount = reader.ReadByte();
            byte ballCount = reader.ReadByte();

            gameInfo.SetOutCount(outCount);
            gameInfo.SetStrikeCount(strikeCount);
            gameInfo.SetBallCount(ballCount);

            // Stamina and pitch count are stored before RefreshStatus, so the refreshed status
            // uses the new values.
            defenseTeam.pitcher.playerBase.staminaValue = reader.ReadByte();
            defenseTeam.pitcher.playerBase.pitchCount = reader.ReadUInt16();
            defenseTeam.pitcher.playerStatus.RefreshStatus();

            // Record order is Outs, PRuns, PHit, PHomerun, Balls, BallD. Each value is read
            // inline, so the order of these calls is the wire order.
            defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.Outs, reader.ReadByte(), false);
            defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.PRuns, reader.ReadByte(), false);
            defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.PHit, reader.ReadByte(), false);
            defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.PHomerun, reader.ReadByte(), false);
            defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.Balls, reader.ReadByte(), false);
            defenseTeam.pitcher.recorder.SetRecord(PitcherRecord.Type.BallD, reader.ReadByte(), false);
        }

        /// <summary>
        /// Receive from Server
        /// </summary>
        /// <param name="reader"></param>
        void Recv_E_MATCH_PREPARE2THROW(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW);

            // Moves every receiver into the pitch-and-steal phase. The packet carries no fields.
            gameMgr.SetGameState(StateType.PitchAndSteal, true);
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        /// <param name="decreaseStamina"></param>
        public void OnSend_N_MATCH_BALL_COUNT( bool decreaseStamina )
        {
            // Only the side running the defense reports the count. The leading flag tells whether
            // stamina should drop.
            if ( isDefenseControl == false ) return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_BALL_COUNT );

            PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_BALL_COUNT, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(decreaseStamina);
            writer.Serialize((byte)gameInfo.strikeCount);
            writer.Serialize((byte)gameInfo.ballCount);
            writer.SendPacketAx(false);
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        /// 상대팀(공격팀) 용
        public void OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE()
        {
            // Steal toggles are checked before the guard, so this runs on every client that calls
            // the method, even one that then sends nothing.
            gameMgr.CheckStealToggle();

            if (isAttackControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE, PACKET_ENCRYPT_TYPE.pET_NONE);
            
            // Three delay floats come before three steal flags, in base order 1B to 2B, 2B to 3B,
            // 3B to home. Recv_E_MATCH_THROW reads them in the same order.
            writer.Serialize(gameInfo.stealInfo.stealDelayTime1Bto2B);
            writer.Serialize(gameInfo.stealInfo.stealDelayTime2Bto3B);
            writer.Serialize(gameInfo.stealInfo.stealDelayTime3BtoHome);

            writer.Serialize(gameInfo.stealInfo.steal1Bto2B);
            writer.Serialize(gameInfo.stealInfo.steal2Bto3B);
            writer.Serialize(gameInfo.stealInfo.steal3BtoHome);
            
            writer.SendPacketAx(false);
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        public void OnSend_N_MATCH_PREPARE2THROW_PITCHER_COMPLETE()
        { 
            if (isDefenseControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Pitch fields are ID, speed, movement, release rate, force and target x and y.
            // Release and hold base follow as bytes, then a flag that is true when hitResult is
            // Balls. Recv_E_MATCH_THROW reads the same sequence, with steal info placed after the
            // target position.
            writer.Serialize(gameInfo.pitchID);
            writer.Serialize(gameInfo.ballSpeed);
            writer.Serialize(gameInfo.ballMovement);
            writer.Serialize(gameInfo.releaseRate);
            writer.Serialize(gameInfo.throwForce);

            writer.Serialize(gameInfo.pitchPos.x);
            writer.Serialize(gameInfo.pitchPos.y);

            writer.Serialize((byte)gameInfo.pitchRelease);  
            writer.Serialize((byte)gameInfo.holdBase);
            // In Recv_E_MATCH_THROW, the boolean at this position is read into isIBB.
            writer.Serialize(gameInfo.hitResult == HitResult.Balls);
             
            writer.SendPacketAx(false);
        }

        /// <summary>
        /// The batter side answers with its steal setup, which is sent only if it controls the
        /// attack. Then every receiver enters ThrowWait.
        /// </summary>
        public void Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE(PacketRead reader)
        {
            Debug.Log("Recv_E_MATCH_PREPARE2THROW_PITCHER_COMPLETE");

            OnSend_N_MATCH_PREPARE2THROW_BATTER_COMPLETE();

            gameMgr.SetGameState(StateType.ThrowWait, true);
        }

        /// <summary>
        /// Receive from Server
        /// </summary>
        /// <param name="reader"></param>
        void Recv_E_MATCH_THROW(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_THROW);
             
            gameInfo.pitchID = reader.ReadInt32();

            gameInfo.ballSpeed = reader.ReadFloat();
            gameInfo.ballMovement = reader.ReadFloat();
            gameInfo.releaseRate = reader.ReadFloat();
            gameInfo.throwForce = reader.ReadFloat();
            float x = reader.ReadFloat();
            float y = reader.ReadFloat();

            // The pitch indicator starts at the exact pitch target.
            gameInfo.pitchPos = new Vector2(x , y);
            gameInfo.pitchIndicatorPos = gameInfo.pitchPos; 

            #region RECV STEAL INFO
            gameInfo.stealInfo.stealDelayTime1Bto2B = reader.ReadFloat();
            gameInfo.stealInfo.stealDelayTime2Bto3B = reader.ReadFloat();
            gameInfo.stealInfo.stealDelayTime3BtoHome = reader.ReadFloat();
            gameInfo.stealInfo.steal1Bto2B = reader.ReadBoolean();
            gameInfo.stealInfo.steal2Bto3B = reader.ReadBoolean();
            gameInfo.stealInfo.steal3BtoHome = reader.ReadBoolean();
            #endregion
             
            gameInfo.pitchRelease = (PitchRelease)reader.ReadByte();
            gameInfo.holdBase = (BaseType)reader.ReadByte();
            gameInfo.isIBB = reader.ReadBoolean();

            // An intentional walk sets hitResult to Balls and skips the pitch. Only a client that
            // controls or runs the attack moves to ThrowEnd; others stay in their current state.
            if( gameInfo.isIBB )
            {
                gameInfo.hitResult = HitResult.Balls;
                if (attackTeam.isControl || attackTeam.isAI)
                { 
                    gameMgr.SetGameState(StateType.ThrowEnd, true);
                }
            }
            else
            { 
                // A hold on base 1, 2 or 3 starts the runner-hold action and enters Hold instead
                // of throwing. None or Base_H throws normally.
                if (gameInfo.holdBase != BaseType.None && gameInfo.holdBase != BaseType.Base_H)
                {
                    switch (gameInfo.holdBase)
                    {
                        case BaseType.Base_1: gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base1); break;
                        case BaseType.Base_2: gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base2); break;
                        case BaseType.Base_3: gameMgr.defenseAIMgr.Excute_RunnerHold(DEFENSE_ACTION_BASE.Base3); break;
                    }

                    gameMgr.SetGameState(StateType.Hold);
                }
                else
                {
                    gameMgr.SetGameState(StateType.ThrowStart, true);
                }
            } 
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        public void OnSend_N_MATCH_THROWEND()
        {
            if (isAttackControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_THROWEND );

            PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_THROWEND, PACKET_ENCRYPT_TYPE.pET_NONE );

            // Only the result is sent. The receiver sets isAttackThrowEnd and forces ThrowEnd.
            writer.Serialize((byte)gameInfo.hitResult);

            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_THROWEND(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_THROWEND);
              
            // The result is stored and isAttackThrowEnd is set before ThrowEnd is forced.
            gameInfo.hitResult = (HitResult)reader.ReadByte();
            gameInfo.isAttackThrowEnd = true;
            gameMgr.SetGameState(StateType.ThrowEnd, true);
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        public void OnSend_N_MATCH_BUNT()
        {
            if (isAttackControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_BUNT );

            PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_BUNT, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Sends the ready flag and the bunt type as a byte. Both press and release go through
            // this same message.
            writer.Serialize(gameInfo.isBuntReady);
            writer.Serialize((byte)gameInfo.buntType);

            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_BUNT(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_BUNT);

            // A bunt packet that arrives after a swing is dropped with a warning, and its two
            // fields are left unread.
            if (gameInfo.isSwing)
            {
                Debug.LogWarning("already swing");
                return;
            }

            gameInfo.isBuntReady = reader.ReadBoolean();
            // aiBunt copies the received ready flag.
            gameInfo.aiBunt = gameInfo.isBuntReady;
            gameInfo.buntType = (BuntType)reader.ReadByte();

            // A ready flag presses the bunt on the interface, and a cleared flag releases it, both
            // with the received type.
            if (gameInfo.isBuntReady )
            {
                gameInterface.OnPressBunt(gameInfo.buntType);
            }
            else
            {
                gameInterface.OnReleaseBunt(gameInfo.buntType);
            }
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        public void OnSend_N_MATCH_SWING()
        {
            if (isAttackControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_SWING );

            PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_SWING, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Writes the swing and its outcome first, then the defense plan taken from the local
            // defense AI, then the slice. Recv_E_MATCH_SWING reads every field back in this order.
            writer.Serialize(gameInfo.hitPos.x);
            writer.Serialize(gameInfo.hitPos.y);
            writer.Serialize(gameInfo.hitPos.z);

            writer.Serialize(gameInfo.LHValue);
            writer.Serialize(gameInfo.LRValue);
            writer.Serialize(gameInfo.hitForce);

            writer.Serialize(gameInfo.hitIndicatorPos.x);
            writer.Serialize(gameInfo.hitIndicatorPos.y);

            writer.Serialize((byte)gameInfo.swingType);

            writer.Serialize(gameInfo.errorLRDegeree);
            writer.Serialize(gameInfo.errorLHDegeree);
            writer.Serialize(gameInfo.errorPower);

            writer.Serialize((byte)gameInfo.hitResult);


            #region DEFENSE
            // DEFENSE
            writer.Serialize((byte)gameMgr.defenseAIMgr.HitBallCatchType);

            DefenseAI target = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.CatchPlayerPosition);
            DefenseAI error = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.CatchErrorPlayerPosition);

            // With no catching fielder, the catch, error and fumble slots go out as zeros. The
            // receiver then sees position 0 for both catch and error and takes its final branch.
            if (target == null)
            {
                // position
                writer.Serialize((byte)0);

                // target action
                writer.Serialize((byte)0);

                // target time
                writer.Serialize((float)0f);

                // error position
                writer.Serialize((byte)0);

                // error action
                writer.Serialize((byte)0);

                // error time
                writer.Serialize((float)0f);

                // fumble
                writer.Serialize((byte)0);

                // running action
                for (E_PLAYER_POSITION positon = E_PLAYER_POSITION.ePP_P; positon <= E_PLAYER_POSITION.ePP_CF ; ++positon)
                {
                    // Sends one byte per position from ePP_P to ePP_CF. The receiver sizes its
                    // arrays by (int)ePP_CF and treats entry i as position i + 1, so both ends
                    // must agree on that count.
                    DefenseAI defender = gameMgr.defenseAIMgr.GetDefensePlayer(positon);
                    // A fielder that is missing or covering a base reports action 0, and time 0 in
                    // the loop below.
                    if (defender == null || defender.IsBaseCoveringAction())
                    {
                        writer.Serialize((byte)0);
                    }
                    else
                    {
                        writer.Serialize((byte)defender.CurAction);
                    }
                }

                // running target time
                for (E_PLAYER_POSITION positon = E_PLAYER_POSITION.ePP_P; positon <= E_PLAYER_POSITION.ePP_CF; ++positon)
                {
                    DefenseAI defender = gameMgr.defenseAIMgr.GetDefensePlayer(positon);
                    if (defender == null || defender.IsBaseCoveringAction())
                    {
                        writer.Serialize(0f);
                    }
                    else
                    {
                        writer.Serialize(defender.ReachTime);
                    }
                } 
            }
            else
            {
                // A fielder still in the pitcher-catcher delay reports the action queued after the
                // delay. A fence-tracking fielder is reported as already catching before the ball,
                // which the receiver turns into a timed fence-play catch.
                DEFENSE_ACTION targetAction = target.CurAction;
                if (targetAction == DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY)
                {
                    targetAction = target.NextAction;
                }

                if( targetAction == DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING )
                {
                    targetAction = DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL;
                }

                // position
                writer.Serialize((byte)gameMgr.defenseAIMgr.CatchPlayerPosition);

                // target action
                writer.Serialize((byte)targetAction);

                // target time
                writer.Serialize(gameMgr.defenseAIMgr.CatchTargetTime);

                // With a catcher but no error fielder, only the error and fumble slots are zeroed.
                if (error == null)
                {
                    // error position
                    writer.Serialize((byte)0);

                    // error action
                    writer.Serialize((byte)0);

                    // error time
                    writer.Serialize((float)0f);

                    // fumble
                    writer.Serialize((byte)0);
                }
                else
                {
                    // The error fielder gets the same delay substitution as the catcher, but fence
                    // tracking is not remapped for it.
                    DEFENSE_ACTION errorAction = error.CurAction;
                    if (errorAction == DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY)
                    {
                        errorAction = error.NextAction;
                    }

                    // error position
                    writer.Serialize((byte)gameMgr.defenseAIMgr.CatchErrorPlayerPosition);

                    // error action
                    writer.Serialize((byte)errorAction);

                    // error time
                    writer.Serialize(gameMgr.defenseAIMgr.CatchErrorTargetTime);

                    // fumble
                    writer.Serialize((byte)gameMgr.defenseAIMgr.FumblePlayer);
                } 

                // running action
                for (E_PLAYER_POSITION positon = E_PLAYER_POSITION.ePP_P; positon <= E_PLAYER_POSITION.ePP_CF; ++positon)
                {
                    DefenseAI defender = gameMgr.defenseAIMgr.GetDefensePlayer(positon);
                    if (defender == null || defender.IsBaseCoveringAction())
                    {
                        writer.Serialize((byte)0);
                    }
                    else
                    {
                        writer.Serialize((byte)defender.CurAction);
                    }
                }

                // running target time
                for (E_PLAYER_POSITION positon = E_PLAYER_POSITION.ePP_P; positon <= E_PLAYER_POSITION.ePP_CF; ++positon)
                {
                    DefenseAI defender = gameMgr.defenseAIMgr.GetDefensePlayer(positon);
                    if (defender == null || defender.IsBaseCoveringAction())
                    {
                        writer.Serialize(0f);
                    }
                    else
                    {
                        writer.Serialize(defender.ReachTime);
                    }
                } 
            }
            #endregion

            // SLICE
            writer.Serialize(gameInfo.hitSlice);
            // The slice flag, angle and point are the last three fields, after all the defense
            // data.
            writer.Serialize(gameInfo.sliceAngle);
            writer.Serialize(gameInfo.slicePoint);

            writer.SendPacketAx(false);
        }

        /// <summary>
        /// Rebuilds the swing from the packet. When it is a real hit, the method creates the ball,
        /// gives fielders their running actions and assigns the catch and error fielders. Bunt or
        /// swing is then started whether or not the ball was hit.
        /// </summary>
        public void Recv_E_MATCH_SWING(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_SWING);

            float x = reader.ReadFloat();
            float y = reader.ReadFloat();
            float z = reader.ReadFloat();
            gameInfo.hitPos = new Vector3(x, y, z);

            gameInfo.LHValue = reader.ReadFloat();
            gameInfo.LRValue = reader.ReadFloat();
            gameInfo.hitForce = reader.ReadFloat();

            float indicatorX = reader.ReadFloat();
            float indicatorY = reader.ReadFloat();
            gameInfo.hitIndicatorPos = new Vector2(indicatorX, indicatorY);

            gameInfo.swingType = (SwingType)reader.ReadByte();

            gameInfo.errorLRDegeree = reader.ReadFloat();
            // The error values are read as a float followed by two bytes.
            gameInfo.errorLHDegeree = reader.ReadByte();
            gameInfo.errorPower = reader.ReadByte();

            gameInfo.hitResult = (HitResult)reader.ReadByte();
             
            #region DEFENSE
            E_PLAYER_POSITION catchPlayer = E_PLAYER_POSITION.ePP_P;
            DEFENSE_ACTION cationAction = DEFENSE_ACTION.eDR_NONE;
            float catchTime = 0;

            E_PLAYER_POSITION errorCatchPlayer = E_PLAYER_POSITION.ePP_P;
            DEFENSE_ACTION errorCationAction = DEFENSE_ACTION.eDR_NONE;
            float errorCatchTime = 0;

            E_PLAYER_POSITION fumblePlayer = E_PLAYER_POSITION.ePP_P;

            // The arrays hold (int)ePP_CF entries, one per fielder, with index i standing for
            // position i + 1.
            DEFENSE_ACTION[] runningActions = new DEFENSE_ACTION[(int)E_PLAYER_POSITION.ePP_CF];
            float[] runningactionTimes = new float[(int)E_PLAYER_POSITION.ePP_CF];

            // HitBallCatchType is written straight into the defense manager, before it is known
            // whether the ball was hit.
            gameMgr.defenseAIMgr.HitBallCatchType = (HITBALL_CATCH_TYPE)reader.ReadByte();

            catchPlayer = (E_PLAYER_POSITION)reader.ReadByte();
            cationAction = (DEFENSE_ACTION)reader.ReadByte();
            catchTime = reader.ReadFloat();

            errorCatchPlayer = (E_PLAYER_POSITION)reader.ReadByte();
            errorCationAction = (DEFENSE_ACTION)reader.ReadByte();
            errorCatchTime = reader.ReadFloat();

            fumblePlayer = (E_PLAYER_POSITION)reader.ReadByte();

            for (int i = 0; i < runningActions.Length; ++i)
            {
                runningActions[i] = (DEFENSE_ACTION)reader.ReadByte();
            }

            for (int i = 0; i < runningactionTimes.Length; ++i)
            {
                runningactionTimes[i] = reader.ReadFloat();
            }
             
            #endregion

            #region SLICE
            gameInfo.hitSlice = reader.ReadBoolean();
            gameInfo.sliceAngle = reader.ReadFloat();
            gameInfo.slicePoint = reader.ReadFloat();
            #endregion 
             
            // isSwing marks the pitch as swung at, so a bunt packet arriving later is ignored by
            // Recv_E_MATCH_BUNT.
            gameInfo.isSwing = true;

            // aiSwing is set only when no bunt was ready.
            if( gameInfo.isBuntReady == false )
                gameInfo.aiSwing = true; 

            gameInfo.isHitByPitch = gameInfo.hitResult == HitResult.HitByPitch;
            // A hit by pitch never counts as a hit, even when IsHit accepts the swing type.
            gameInfo.isHit = gameInfo.IsHit(gameInfo.swingType) && !gameInfo.isHitByPitch;

            // The defense AI is stopped and its clock reset before any fielder gets a new action.
            gameMgr.defenseAIMgr.Play = false;
            gameMgr.defenseAIMgr.CurTime = 0;
             
            if (gameInfo.isHit)
            {
                // Ball 생성 
                gameMgr.ballMgr.MakeHitBall(gameInfo.hitPos, gameInfo.LHValue, gameInfo.LRValue,
                    gameInfo.hitForce, gameInfo.hitSlice, gameInfo.sliceAngle , gameInfo.slicePoint);
                   
                // Foul is checked after MakeHitBall, and its result decides whether the home run
                // and ground double cases below apply.
                gameInfo.isFoul = playerMgr.CheckFoulBall();

                #region 수비 설정 
                // 모든 수비가를 초기화한다.


                for (int i = 0; i < (int)E_PLAYER_POSITION.ePP_CF; ++i)
                {
                    // The catching fielder takes its running action here only when it is fence
                    // tracking; otherwise its action comes from the catch assignment below. The
                    // error fielder is skipped here and set up by the error scenario, and every
                    // other fielder gets its running action.
                    if ((int)catchPlayer == i + 1)
                    {
                        // 펜스플레이  
                        if(runningActions[i] == DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING)
                        {
                            gameMgr.defenseAIMgr.GetDefensePlayer((E_PLAYER_POSITION)i + 1).SetAction(runningActions[i], Vector3.zero, runningactionTimes[i], DEFENSE_ACTION.eDR_NONE);
                        }
                    }
                    else if((int)errorCatchPlayer == i + 1)
                    { 
                        continue;
                    }
                    else
                    {
                        gameMgr.defenseAIMgr.GetDefensePlayer((E_PLAYER_POSITION)i + 1).SetAction(runningActions[i], Vector3.zero, runningactionTimes[i], DEFENSE_ACTION.eDR_NONE);
                    }
                }

                // A named error fielder takes priority. The catch and error targets, times and
                // fumble player are stored, and the error scenario runs with both actions.
                if ((int)errorCatchPlayer != 0)
                {
                    //  target
                    gameMgr.defenseAIMgr.CatchPlayerPosition = catchPlayer;
                    gameMgr.defenseAIMgr.CatchTargetTime = catchTime;

                    //  error
                    gameMgr.defenseAIMgr.CatchErrorPlayerPosition = errorCatchPlayer;
                    gameMgr.defenseAIMgr.CatchErrorTargetTime = errorCatchTime;
                    gameMgr.defenseAIMgr.FumblePlayer = fumblePlayer;
                     
                    // defense Senario
                    gameMgr.defenseAIMgr.Receive_Error_DefenseSenario(cationAction, errorCationAction); 
                }
                else if ((int)catchPlayer != 0)
                {
                    //  target
                    gameMgr.defenseAIMgr.CatchPlayerPosition = catchPlayer;
                    gameMgr.defenseAIMgr.CatchTargetTime = catchTime;

                    DefenseAI target = gameMgr.defenseAIMgr.GetDefensePlayer(gameMgr.defenseAIMgr.CatchPlayerPosition);
                    if (target != null)
                    {
                        // For a fence-play catch, speed comes from the defense and position stats.
                        // The delay is interpolated between the table's minimum and maximum by
                        // that speed. The catch is then forced at ReachTime plus delay; for
                        // example, ReachTime 2.0 and delay 0.5 schedule it at 2.5.
                        if (cationAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL)
                        {
                            float playerSpeed = target.m_Player.playerStatus.CalcBaseStatus(target.m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense), target.m_Player.playerStatus.GetStatus(PlayerStatusType.D_Position) * 0.01f);
                            float delay = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_DELAY_MIN), AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_DELAY_MAX), playerSpeed);

                            float time = target.ReachTime + delay;
                             
                            target.ForceNextAction(DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL, gameMgr.defenseAIMgr.BallCatchTargetPosition, time, gameMgr.defenseAIMgr.CatchTargetTime, DEFENSE_ACTION_BASE.None);
                        }
                        else
                        {
                            // Any other catch action is set directly, using the catch target time.
                            target.SetAction(cationAction, gameMgr.defenseAIMgr.BallCatchTargetPosition, gameMgr.defenseAIMgr.CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
                        }
                    }

                    // Runs whether or not the target fielder was found.
                    gameMgr.defenseAIMgr.Setting_AfterCatchPlayerSelect();
                }
                else
                {
                    // 타격 후 가장 가까운 수비가가 잡는다 
                    if (gameInfo.isFoul == false && gameMgr.gameInfo.hitResult == HitResult.Homerun)
                    {
                        Vector3 fenceStartPos = gameMgr.ballMgr.ballPhysics.GetImpactPosition(0);
                        float fenceStartTime = gameMgr.ballMgr.ballPhysics.GetBallBounceItem(0).GetOverFenceTime();
                        E_PLAYER_POSITION basecoverPlayer = DefenseAIUtility.SelectBaseCoverPlayer( gameMgr.ballMgr.ballPhysics );
                    }
                    else if (gameInfo.isFoul == false && gameMgr.gameInfo.hitResult == HitResult.GroundDouble)
                    {
                        Vector3 impactPos = gameMgr.ballMgr.ballPhysics.GetImpactPosition(0);
                        float impactTime = gameMgr.ballMgr.ballPhysics.GetBallBounceItem(0).GetImpactTime();
                        E_PLAYER_POSITION basecoverPlayer = DefenseAIUtility.SelectBaseCoverPlayer(gameMgr.ballMgr.ballPhysics);
                    }
                    else
                    {
                        // When neither catcher nor error fielder was named and the ball is neither
                        // a fair home run nor a ground double, the follow-up runs with no catch
                        // target set by this packet.
                        gameMgr.defenseAIMgr.Setting_AfterCatchPlayerSelect();
                    }
                }
                 
                // Ball physics are reset once every fielder action has been assigned.
                gameMgr.ballMgr.ResetPhysics();

                #endregion
            }
             
            // Bunt or swing is started even without a hit, for example on a miss or a hit by
            // pitch.
            if (gameInfo.isBuntReady)
            {
                gameMgr.OnBunt();
            }
            else
            {
                gameMgr.OnSwing();
            }

        }

        /// <summary>
        /// Send to Server
        /// </summary>
        public void OnSend_N_MATCH_HIT()
        {
            if (isAttackControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_HIT);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_HIT, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Sends only the result byte. The receiver reads nothing from it.
            writer.Serialize((byte)gameInfo.hitResult);
             
            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_HIT(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_HIT);

            // Only marks the end on the attack side. Unlike THROWEND, it reads nothing and changes
            // no state.
            gameInfo.isAttackThrowEnd = true;
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        public void OnSend_N_MATCH_ATTACKER_BASE_REACH(Player player)
        {
            // Runner arrivals are reported by the defense side, and only while in Control. In any
            // other state a warning is logged and nothing is sent.
            if( isDefenseControl == false )
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH);

            if (gameMgr.GetGameState() != StateType.Control)
            {
                Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
                return;
            }
            
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH, PACKET_ENCRYPT_TYPE.pET_NONE);

            // The role goes out as role minus 10 in one byte, and the receiver adds 10 back. For
            // example, role 12 travels as 2.
            writer.Serialize((byte)((int)player.playerRole - 10));
            writer.Serialize((byte)player.runState);
            writer.Serialize((byte)player.aiAttack.currentBase);
             
            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_ATTACKER_BASE_REACH(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_BASE_REACH);

            // A client that has already reached ControlEnd is pulled back into Control, so the
            // play event is applied in Control.
            if (gameMgr.GetGameState() == StateType.ControlEnd)
            {
                gameMgr.SetGameState(StateType.Control, true);
            }

            byte uiPosition = reader.ReadByte();
            E_PLAYER_POSITION player = (E_PLAYER_POSITION)(10 + uiPosition);
            E_RUN_STATE runState = (E_RUN_STATE)reader.ReadByte();

            Player runner = gameMgr.playerMgr.GetPlayer(player);
            if (runner != null && runner.aiAttack != null)
            {
                // Returning and advancing states both map to the base where the runner is safe,
                // with home as 4; for example, RunTo3B and Return3B both give 3. An unlisted state
                // keeps the previous safeBase, and the runner is still moved to that base.
                switch (runState)
                {
                    case E_RUN_STATE.Return1B: runner.aiAttack.safeBase = 1; break;
                    case E_RUN_STATE.Return2B: runner.aiAttack.safeBase = 2; break;
                    case E_RUN_STATE.Return3B: runner.aiAttack.safeBase = 3; break;
                    case E_RUN_STATE.RunTo1B: runner.aiAttack.safeBase = 1; break;
                    case E_RUN_STATE.RunTo2B: runner.aiAttack.safeBase = 2; break;
                    case E_RUN_STATE.RunTo3B: runner.aiAttack.safeBase = 3; break;
                    case E_RUN_STATE.RunToH: runner.aiAttack.safeBase = 4; break;
                }

                runner.SetPosition(Utility.GetBasePos(runner.aiAttack.safeBase));
            }
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        public void OnSend_N_MATCH_ATTACKER_CHANGE_TOBASE(E_PLAYER_POSITION role, E_RUN_STATE runState)
        {
            if (isAttackControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE);

            // Runner redirects are accepted in Control or Throw. Other states log a warning and
            // send nothing.
            if (gameMgr.GetGameState() != StateType.Control && gameMgr.GetGameState() != StateType.Throw)
            {
                Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
                return;
            }


            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize((byte)((int)role - 10));
            writer.Serialize((byte)runState); 
            // The runner's current position is sent so the receiver can place it there before
            // redirecting it.
            Vector3 pos = playerMgr.GetPlayer(role).GetPosition();
            writer.Serialize(pos.x);
            writer.Serialize(pos.y);
            writer.Serialize(pos.z);


            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_ATTACKER_CHANGE_TOBASE(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_ATTACKER_CHANGE_TOBASE);

            if (gameMgr.GetGameState() == StateType.ControlEnd)
            {
                gameMgr.SetGameState(StateType.Control, true);
            }

            byte uiPosition = reader.ReadByte();
            E_PLAYER_POSITION player = (E_PLAYER_POSITION)(10 + uiPosition);
            E_RUN_STATE runState = (E_RUN_STATE)reader.ReadByte();

            float x = reader.ReadFloat();
            float y = reader.ReadFloat();
            float z = reader.ReadFloat();

            Vector3 pos = new Vector3(x,y,z);

            // A runner that the runner manager does not track ignores the packet.
            PlayerAIAttack run = gameMgr.playerMgr.runnerMgr.GetRunner(player); ;
            if (run != null)
            {
                int inBase = 0;
                // RunTo1B and any unlisted state leave inBase at 0, and then neither the position
                // nor the run is applied.
                switch (runState)
                {
                    case E_RUN_STATE.Return1B: inBase = 1; break;
                    case E_RUN_STATE.Return2B: inBase = 2; break;
                    case E_RUN_STATE.Return3B: inBase = 3; break;
                    case E_RUN_STATE.RunTo2B: inBase = 2; break;
                    case E_RUN_STATE.RunTo3B: inBase = 3; break;
                    case E_RUN_STATE.RunToH: inBase = 4; break;
                }

                if (inBase != 0)
                {
                    run.SetPlayerPosition(pos);
                    gameMgr.playerMgr.runnerMgr.SetBaseRun_Network(player, inBase);
                }
            }
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        public void OnSend_N_MATCH_DEFENDER_RUN_TO_BASE(
                E_PLAYER_POSITION playerRole,
                Vector3 playerPos,
                DEFENSE_ACTION_BASE TargetBase,
                float fTargetTime,
                float fDelay, 
                E_PLAYER_POSITION GiveUpPlayer,
                bool bRunTag)
        {
            if (isDefenseControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE);

            // Defender runs are sent only in Control; any other state logs a warning and drops the
            // send.
            if (gameMgr.GetGameState() != StateType.Control)
            {
                Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
                return;
            }
             
            PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Unlike runner roles, defender roles go out as the full enum value in one byte.
            writer.Serialize( (byte)playerRole );
            writer.Serialize(playerPos.x);
            writer.Serialize(playerPos.y);
            writer.Serialize(playerPos.z);
            writer.Serialize( (byte)TargetBase );
            writer.Serialize(fTargetTime);
            writer.Serialize(fDelay);
            writer.Serialize( (byte)GiveUpPlayer);
            writer.Serialize( bRunTag );

            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_DEFENDER_RUN_TO_BASE(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_RUN_TO_BASE);

            if (gameMgr.GetGameState() == StateType.ControlEnd)
            {
                gameMgr.SetGameState(StateType.Control, true);
            }

            E_PLAYER_POSITION playerRole = (E_PLAYER_POSITION)reader.ReadByte();

            float x = reader.ReadFloat();
            float y = reader.ReadFloat();
            float z = reader.ReadFloat();

            Vector3 moveTargetPos = new Vector3(x, y, z);

            DEFENSE_ACTION_BASE tagToBase = (DEFENSE_ACTION_BASE)reader.ReadByte(); 

            float fTargetTime = reader.ReadFloat();
            float fDelay = reader.ReadFloat();

            E_PLAYER_POSITION GiveUpPlayer = (E_PLAYER_POSITION)reader.ReadByte();
            bool bRunTag = reader.ReadBoolean();

            // The fields are passed unchanged to the defense manager, which sets up the run.
            gameMgr.defenseAIMgr.Setup_Defender_RunTo_Base(playerRole, moveTargetPos, tagToBase, fTargetTime , fDelay, GiveUpPlayer, bRunTag);
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        public void OnSend_N_MATCH_DEFENDER_THROW(
                E_PLAYER_POSITION throwPlayerRole,
                E_PLAYER_POSITION throwTargetRole, 
                DEFENSE_ACTION_BASE targetBase, 
                Vector3 targetPosition, 
                float fThrowStartTime,
                float fThrowAngle,
                float fThrowSpeed,
                byte MoveCatchType,
                byte ThrowError,
                float fThrowTargetTime,
                bool bOpenBaseCatch)
        {
            if (isDefenseControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW);

            // Throws may be reported in Control or ThrowEnd. Other states log a warning and drop
            // the send.
            if (gameMgr.GetGameState() != StateType.Control && gameMgr.GetGameState() != StateType.ThrowEnd)
            {
                Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
                return;
            }

            PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize( (byte)throwPlayerRole);
            writer.Serialize( (byte)throwTargetRole);

            writer.Serialize( (byte)targetBase);
            writer.Serialize(targetPosition.x);
            writer.Serialize(targetPosition.y);
            writer.Serialize(targetPosition.z);

            writer.Serialize(fThrowStartTime);
            writer.Serialize(fThrowAngle);
            writer.Serialize(fThrowSpeed);
            // Catch type and error type travel as raw bytes. The receiver casts them back to
            // MOVE_CATCH_TYPE and THROW_ERROR_TYPE.
            writer.Serialize(MoveCatchType);
            writer.Serialize(ThrowError);
            writer.Serialize(fThrowTargetTime);
            writer.Serialize( bOpenBaseCatch );

            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_DEFENDER_THROW(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_THROW);

            if (gameMgr.GetGameState() == StateType.ControlEnd)
            {
                gameMgr.SetGameState(StateType.Control, true);
            }

            E_PLAYER_POSITION throwPlayerRole  = (E_PLAYER_POSITION)reader.ReadByte();
            E_PLAYER_POSITION throwTargetRole  = (E_PLAYER_POSITION)reader.ReadByte();
            DEFENSE_ACTION_BASE targetBase = (DEFENSE_ACTION_BASE)reader.ReadByte();

            float x = reader.ReadFloat();
            float y = reader.ReadFloat();
            float z = reader.ReadFloat();

            Vector3 throwTargetPos = new Vector3(x, y, z);

            float fThrowStartTime = reader.ReadFloat();
            float fThrowAngle = reader.ReadFloat();
            float fThrowSpeed = reader.ReadFloat();

            byte MoveCatchType = reader.ReadByte();
            byte ThrowError = reader.ReadByte();

            float fThrowTargetTime = reader.ReadFloat();
            bool bOpenBaseCatch = reader.ReadBoolean();

            // The argument order differs from the wire order. Target time is passed before angle
            // and speed, and the open-base flag before the error type.
            gameMgr.defenseAIMgr.Setup_Defender_Throw(throwPlayerRole, throwTargetRole, targetBase, 
                throwTargetPos, fThrowStartTime , fThrowTargetTime , fThrowAngle , fThrowSpeed, (MOVE_CATCH_TYPE)MoveCatchType , bOpenBaseCatch, (THROW_ERROR_TYPE)ThrowError);
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        public void OnSend_N_MATCH_DEFENDER_BASE_REACH(E_PLAYER_POSITION role, E_PLAYER_POSITION throwErrorPlayer, bool bOut = false)
        {
            if (isDefenseControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH);

            if (gameMgr.GetGameState() != StateType.Control)
            {
                Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
                return;
            }

            PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH, PACKET_ENCRYPT_TYPE.pET_NONE);

            // The fielder role is offset by 10 like the runner roles, while the error fielder goes
            // out as its full value.
            writer.Serialize( (byte)( (int)role - 10) );
            writer.Serialize( (byte)throwErrorPlayer);
            writer.Serialize(bOut);
            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_DEFENDER_BASE_REACH(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_REACH);

            if (gameMgr.GetGameState() == StateType.ControlEnd)
            {
                gameMgr.SetGameState(StateType.Control, true);
            }

            byte uiPosition = reader.ReadByte();
            E_PLAYER_POSITION position = (E_PLAYER_POSITION)(uiPosition + 10);
            E_PLAYER_POSITION throwErrorPlayer = (E_PLAYER_POSITION)reader.ReadByte();
            bool bOut = reader.ReadBoolean();
            

            // Only decoded positions 10 through 13, which are wire values 0 to 3, are judged. Any
            // other value skips the out call.
            if ( (int)position >= 10 && (int)position <= 13)
            {
                gameMgr.OnJudgeRunnerOut(position, bOut);
            }

            // A nonzero error fielder adds one to that fielder's error count for the turn, and 0
            // means no throwing error.
            if( (int)throwErrorPlayer != 0 )
            {
                DefenseAI throwPlayer = gameMgr.defenseAIMgr.GetDefensePlayer(throwErrorPlayer);
                if (throwPlayer != null)
                {
                    throwPlayer.AddCurrentTurnErrorCount();
                }
            }
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        public void OnSend_N_MATCH_DEFENDER_BASE_TAG(E_PLAYER_POSITION role, E_PLAYER_POSITION throwErrorPlayer, bool bOut = false)
        {
            if (isDefenseControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG);

            // Tags are accepted in Control or Hold. Other states log a warning and drop the send.
            if (gameMgr.GetGameState() != StateType.Control && gameMgr.GetGameState() != StateType.Hold)
            {
                Debug.LogWarning("Send failed - Game Status : " + gameMgr.GetGameState());
                return;
            }

            PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize( (byte)((int)role - 10) );
            writer.Serialize( (byte)throwErrorPlayer);
            writer.Serialize(bOut);
            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_DEFENDER_BASE_TAG(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_DEFENDER_BASE_TAG);

            if (gameMgr.GetGameState() == StateType.ControlEnd)
            {
                gameMgr.SetGameState(StateType.Control, true);
            }

            byte uiPosition = reader.ReadByte();

            E_PLAYER_POSITION position = (E_PLAYER_POSITION)(uiPosition + 10);
            E_PLAYER_POSITION throwErrorPlayer = (E_PLAYER_POSITION)reader.ReadByte();
            bool bOut = reader.ReadBoolean();
            


            // Uses the same 10 to 13 range and error count rule as base reach.
            if ((int)position >= 10 && (int)position <= 13)
            {
                gameMgr.OnJudgeRunnerOut(position, bOut);
            }

            if ((int)throwErrorPlayer != 0)
            {
                DefenseAI throwPlayer = gameMgr.defenseAIMgr.GetDefensePlayer(throwErrorPlayer);
                if (throwPlayer != null)
                {
                    throwPlayer.AddCurrentTurnErrorCount();
                }
            }
        }

        /// <summary>
        /// Sends the lead distances for first, second and third. Only the attack side sends them,
        /// and without logging.
        /// </summary>
        public void OnSend_N_MATCH_LEAD(float dist1B, float dist2B, float dist3B)
        {
            if(isAttackControl == false)
            {
                return;
            }

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_LEAD, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(dist1B);
            writer.Serialize(dist2B);
            writer.Serialize(dist3B);

            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_LEAD(PacketRead reader)
        {
            float[] distArray = new float[3] { 0f, 0f, 0f };

            distArray[0] = reader.ReadFloat();
            distArray[1] = reader.ReadFloat();
            distArray[2] = reader.ReadFloat();

            for (int i = 0; i < distArray.Length; i++)
            {
                // Only positive distances move a runner, and entry i targets position i + 11. For
                // example, [0, 1.5, 0] sets only the runner at position 12 to a lead of 1.5.
                if(0f < distArray[i])
                {
                    PlayerAIAttack runner = Instance.gameMgr.playerMgr.runnerMgr.GetRunner((E_PLAYER_POSITION)(i + 11));

                    if(runner != null)
                    {
                        runner.SetLeadPosition(distArray[i]);
                    }
                }
            }
        }

        public void OnSend_N_MATCH_SWITCH_DEFFORM()
        {
            if (isDefenseControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM );

            PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Only the formation ID is sent. The receiver stores it, reapplies the formation and
            // refreshes the shift UI.
            writer.Serialize( defenseTeam.defenseForm.formationId );
            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_SWITCH_DEFFORM(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_SWITCH_DEFFORM);

            defenseTeam.defenseForm.formationId = reader.ReadInt32();
            gameMgr.AdjustDefenseFormation();
            gameMgr.gameInterface.OnRefreshFormShift();
        }

        /// <summary>
        /// Has no control guard, so either player can call time. bDecease is written before pause,
        /// the reverse of the parameter order.
        /// </summary>
        public void OnSend_N_MATCH_PAUSE( bool pause, bool bDecease = false)
        {
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PAUSE);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_PAUSE, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(bDecease);
            writer.Serialize(pause);

            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_PAUSE(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_PAUSE);

            // Any waiting overlay is hidden before the packet is read.
            WaitingUI.Active(false, true);
            
            // The away flag comes before the home flag, but the counts come home before away.
            bool bAway = 0 < reader.ReadByte() ? true : false;
            bool bHome = 0 < reader.ReadByte() ? true : false;

            int  homeCount = reader.ReadInt32();
            int  awayCount = reader.ReadInt32();

            // When the server count differs from the local one, the new count is the smaller of
            // local minus one and the server value, floored at 0. Local 3 and server 1 give 1;
            // local 3 and server 5 give 2; local 0 and server 2 give 0; equal values are kept.
            homeCount = gameMgr.homeTeam.pauseCount != homeCount ? Mathf.Min(gameMgr.homeTeam.pauseCount - 1, homeCount) : homeCount;
            awayCount = gameMgr.awayTeam.pauseCount != awayCount ? Mathf.Min(gameMgr.awayTeam.pauseCount - 1, awayCount) : awayCount;


            gameMgr.homeTeam.pauseCount = Mathf.Max(0, homeCount);  
            gameMgr.awayTeam.pauseCount = Mathf.Max(0, awayCount);

            #region PAUSE PROCESS
            // Which flag counts as this client's own pause depends on whether the local team is
            // away.
            gameInfo.isMyPause = gameMgr.awayTeam.isMyTeam ? bHome : bAway;
            gameInfo.isOtherPause = gameMgr.awayTeam.isMyTeam ? bAway : bHome;

            // Pause is entered and the call sound played only once. A later pause packet while
            // paused updates only counts and flags, and a packet with both flags false does not
            // leave Pause here.
            if ( bAway || bHome )
            {
                if (gameMgr.GetGameState() != StateType.Pause)
                {
                    gameMgr.SetGameState(StateType.Pause, true);
                    gameMgr.gameSound.PlaySound(EffectSoundType.CallTime);
                }
            }
            #endregion
        }

        /// <summary>
        /// Send to Server
        /// </summary>
        /// <param name="bAway"></param> 
        public void OnSend_N_MATCH_PLAYER_CHANGE(bool bAway, List<ChangeData> datas)
        {
            // After the side flag and a byte count, each change is sent as out ID then in ID.
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_PLAYER_CHANGE);

            PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_PLAYER_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(bAway);
            writer.Serialize((byte)datas.Count);
            for (int i=0; i< datas.Count; ++i )
            {
                writer.Serialize(datas[i].outPlayerID);
                writer.Serialize(datas[i].inPlayerID);
            }
             
            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_TEAM_ADJUST(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_TEAM_ADJUST);

            // This byte picks the team: 0 selects away and any other value selects home.
            byte isAway = reader.ReadByte();
            Team team = isAway == 0 ? gameMgr.awayTeam : gameMgr.homeTeam;

            #region 선수 타순 변경
            byte orderCount = reader.ReadByte();
            for (int i = 0; i < orderCount; ++i)
            {
                int playerID = reader.ReadInt32();
                int pitcherPosition = reader.ReadByte();
                int pitcherIndex = reader.ReadByte();
                int batterPosition = reader.ReadByte();
                int batterIndex = reader.ReadByte();

                Player player = team.FindPlayer(playerID);
                if (player != null)
                {
                    // A pitcher slot value above DH is stored as -1.
                    if (pitcherPosition > (int)PlayerPosition.DH || pitcherPosition <= -1)
                        pitcherPosition = -1;

                    player.playerBase.pitcherPosition = (PlayerPosition)pitcherPosition;
                    player.playerBase.pitcherIndex = pitcherIndex;

                    if (batterPosition > (int)PlayerPosition.DH || batterPosition <= -1)
                        batterPosition = -1;

                    player.playerBase.batterPosition = (PlayerPosition)batterPosition;
                    player.playerBase.batterIndex = batterIndex;

                    // Lineup data is reset and the player relocated only after both the pitcher
                    // slot and the batter slot have been updated.
                    player.ResetLineupData();

                    team.LocatePosition(player);
                }
            }
            #endregion

            #region 선수 교체
            List<xChangeData> datas = new List<xChangeData>();
            byte changeCount = reader.ReadByte();
            for (int i = 0; i < changeCount; ++i)
            {
                // Unlike E_MATCH_PLAYER_CHANGE, each change here is in ID then out ID.
                int inPlayerID = reader.ReadInt32();
                int outPlayerID = reader.ReadInt32();

                team.ChangePlayer(inPlayerID, outPlayerID);
            }

            // Pending changes on either team move the game to ChangePlayer. With none, a client
            // that controls or runs the team, or is in the Network module, reports
            // ChangePlayerComplete.
            if (gameMgr.homeTeam.changeList.Count > 0 ||
                gameMgr.awayTeam.changeList.Count > 0)
            {
                gameMgr.SetGameState(StateType.ChangePlayer, true);
            }
            else
            {
                if (team.isControl == true || team.isAI == true ||
                    gameMgr.curModuleType == PlayModuleType.Network)
                {
                    OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
                }
            }
            #endregion
        }

        /// <summary>
        /// Receive from Server
        /// </summary>
        /// <param name="reader"></param>
        public void Recv_E_MATCH_PLAYER_CHANGE(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_PLAYER_CHANGE);

            //메시지 숨기기
            WaitingUI.Active(false, true);

            // Status 0 applies substitutions and status 1 finishes the change phase. Status 2 does
            // nothing, and any other value only resumes play.
            byte status = reader.ReadByte();
            bool isAway = reader.ReadBoolean();
            Team team = isAway ? gameMgr.awayTeam : gameMgr.homeTeam;
            FieldType field = isAway ? FieldType.Away : FieldType.Home;

            if (status == 0)
            {
                // Runner IDs for first to third are captured before the change, with 0 for an
                // empty base, and are passed to ChangePlayer.
                int[] runners = new int[3];

                if (gameMgr.playerMgr.IsEmptyRunner() == false)
                {
                    Player player = null;
                    for (int i = 0; i < 3; ++i)
                    {
                        player = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
                        if (player != null)
                        {
                            runners[i] = player.playerID;
                        }
                    }
                }

                byte count = reader.ReadByte();
                // Entries arrive out then in, and ChangeData is constructed in then out.
                List<ChangeData> datas = new List<ChangeData>(count);
                for (int i = 0; i < count; ++i)
                {
                    int outPlayerID = reader.ReadInt32();
                    int inPlayerID = reader.ReadInt32();
                    datas.Add(new ChangeData(inPlayerID, outPlayerID));
                }

                gameMgr.ChangePlayer(field, datas, runners);

                //게임 시작이면 일시정지 패킷 보낸다.
                if (team.isControl || team.isAI)
                {
                    // The side that controls or runs the changed team resumes the match by sending
                    // an unpause.
                    Match.Instance.matchProtocol.OnSend_N_MATCH_PAUSE(false, false);
                }
            }
            else if (status == 1)
            {
                // If the local team's status is at or below View in enum order, pitcher, batter
                // and fielders are rebuilt and both pending lists are dropped.
                if ((gameMgr.homeTeam.isMyTeam && gameMgr.homeTeam.matchPlayerState <= MatchPlayerStatus.View) ||
                    (gameMgr.awayTeam.isMyTeam && gameMgr.awayTeam.matchPlayerState <= MatchPlayerStatus.View))
                {
                    playerMgr.CreatePitcher();
                    playerMgr.CreateBatter();
                    playerMgr.CreateDefender();
                    gameMgr.defenseAIMgr.SetDefensePlayer();

                    attackTeam.changeList.Clear();
                    defenseTeam.changeList.Clear();
                }
                else
                {
                    //공수 교대 시간
                    gameInfo.isMyPause = false;
                    gameInfo.isOtherPause = false;

                    // Pause flags are cleared just before this check, so neither side stays paused
                    // while changes are shown or completion is reported.
                    if (gameMgr.homeTeam.changeList.Count > 0 ||
                        gameMgr.awayTeam.changeList.Count > 0)
                    {
                        gameMgr.SetGameState(StateType.ChangePlayer, false);
                    }
                    else
                    {
                        if (team.isControl == true || team.isAI == true ||
                            gameMgr.curModuleType == PlayModuleType.Network)
                        {
                            OnSend_N_MATCH_STATUS(MatchStatus.ChangePlayerComplete);
                        }
                    }
                }
            }
            else if (status != 2)
            {
                // Any status other than 0, 1 or 2 only resumes play, and only for a side that
                // controls or runs the team.
                if (team.isControl || team.isAI)
                {
                    Match.Instance.matchProtocol.OnSend_N_MATCH_PAUSE(false, false);
                }
            }
        }

        /// <summary>
        /// Starts an inning change. It sets the batting order of the side that bats next, enters
        /// ChangeInning and syncs both teams' hits, errors and walks.
        /// </summary>
        public void Recv_E_MATCH_INNING_CHANGE(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_INNING_CHANGE);

            // Wire order: batting order, half, inning, then away hits, errors and BF and home
            // hits, errors and BF as UInt16, then away and home scores as bytes.
            byte lineupOrder = reader.ReadByte();
            InningType type = (InningType)reader.ReadByte();
            int inning = reader.ReadByte();

            ushort awayHit = reader.ReadUInt16();
            ushort awayErr = reader.ReadUInt16();
            ushort awayBF = reader.ReadUInt16();

            ushort homeHit = reader.ReadUInt16();
            ushort homeErr = reader.ReadUInt16();
            ushort homeBF = reader.ReadUInt16();

            gameInfo.awayScore = reader.ReadByte();
            gameInfo.homeScore = reader.ReadByte();
              

            // Half 0 applies the order to away, and any other half applies it to home.
            if ((int)type == 0)
            {
                gameMgr.awayTeam.SetBattingOrder(lineupOrder);
            }
            else
            {
                gameMgr.homeTeam.SetBattingOrder(lineupOrder);
            }
             
            gameMgr.SetGameState(StateType.ChangeInning, true);

            // 점수 기록 동기화
            gameInfo.gameScore.awayRecord.SetHits(awayHit);
            gameInfo.gameScore.awayRecord.SetBalls(awayBF);
            gameInfo.gameScore.awayRecord.SetErrors(awayErr);

            gameInfo.gameScore.homeRecord.SetHits(homeHit);
            gameInfo.gameScore.homeRecord.SetBalls(homeBF);
            gameInfo.gameScore.homeRecord.SetErrors(homeErr);
        }

        public void Recv_E_MATCH_GAME_SCORE(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE);

            byte awayScore = reader.ReadByte();
            byte homeScore = reader.ReadByte();
            //AWAY T(0) , HOME B(1)
            int diffScore = 0;
            // Only the batting side's score is compared: half 0 uses away, any other half uses
            // home. For example, local away 2 and packet away 4 give a difference of 2, which is
            // added to the score and credited as RBIs to the current batter.
            if ((int)gameInfo.inningType == 0)
            {
                diffScore = (int)awayScore - (int)gameInfo.awayScore;
            }
            else
            {
                diffScore = (int)homeScore - (int)gameInfo.homeScore;
            }

            gameInfo.AddScore(diffScore);
            GameRecorder.OnRunsBattedIn(attackTeam.curBatter, diffScore);

            // After AddScore both totals should match the packet. A mismatch is only logged and
            // the local value is not overwritten.
            if (gameInfo.awayScore != awayScore)
                Debug.LogError("diff away score");

            if (gameInfo.homeScore != homeScore)
                Debug.LogError("diff home score");

            gameMgr.SetGameState(StateType.Score);
        }

        public void OnSend_N_MATCH_EMOTICON( int emoticonID, bool isAttackTeam )
        {
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_EMOTICON);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_EMOTICON, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Sends the emoticon ID and which side showed it. The receiver passes both straight to
            // the interface.
            writer.Serialize( emoticonID );
            writer.Serialize( isAttackTeam );
            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_EMOTICON(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_EMOTICON);

            int emoticonID =  reader.ReadInt32();
            bool isAttackTeam = reader.ReadBoolean();

            gameInterface.OnShowEmoticon( emoticonID, isAttackTeam );
        }

        public void OnSend_N_MATCH_DEFENDER_ERROR( int errorPlayerID )
        {
            if (isDefenseControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_ERROR);

            PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_ERROR, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Sends the ID of the fielder charged with an error. Only the defense side sends it.
            writer.Serialize(errorPlayerID);

            writer.SendPacketAx(false);
        }

        public void OnSend_N_MATCH_SITUATION()
        {
            if (isDefenseControl == false)
                return;

            int count = gameMgr.sendSituation.count;
            // Nothing is sent when no situations are queued.
            if (count == 0) return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_SITUATION);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_SITUATION, PACKET_ENCRYPT_TYPE.pET_NONE);

            // The entry count is written as one byte before the entries.
            writer.Serialize( (byte) count );

            for( int i = 0; i< count; ++i )
            {

                GameSituationInfo info = gameMgr.sendSituation[i];
                // A null entry logs an error, pauses the editor with Debug.Break and abandons the
                // whole packet without sending it.
                if(info == null)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    return;
                }

                writer.Serialize(info.playerID);                        // 상황 발생 선수 index
                writer.Serialize((byte)info.inning);                    // 상황 발생 시 몇 회초 or 말인지
                writer.Serialize((byte)info.inningType);
                writer.Serialize((byte)info.situation);    // 상황 타입
                writer.Serialize((byte)info.enchant);      // 인챈트되었는지
                writer.Serialize((byte)info.limitBreak);   // 전설 선수 리밋 해방 단계
                writer.Serialize((byte)info.position);      // 상황 발생 선수가 어떤 포지션에서 발생되었는지
                writer.Serialize((byte)info.index);             // 이 포지션의 몇 번 째 선수인지
                writer.Serialize((byte)info.overall);           // 상황발생 선수의 오버롤
                writer.Serialize((byte)info.extraValue);//상황 발생에 대한 수치적 정보
            }

            writer.SendPacketAx(false);
        }

        /// <summary>
        /// Receive from Server
        /// </summary>
        /// <param name="reader"></param>
        public void Recv_E_MATCH_SITUATION(PacketRead reader)
        {
            // Each entry carries a sequence number first and is recorded with Happend. The list is
            // sorted once, after all entries are read.
            int size = reader.ReadByte();

            for (int i = 0; i < size; ++i)
            {
                GameSituationInfo info = new GameSituationInfo();

                info.sequence = reader.ReadInt32();
                info.playerID = reader.ReadInt32();
                info.inning = reader.ReadByte();
                info.inningType = (InningType)reader.ReadByte();
                info.situation = (GameSituationType)reader.ReadByte();
                info.enchant = reader.ReadByte();
                info.limitBreak = reader.ReadByte();
                info.position = (PlayerPosition)reader.ReadByte();
                info.index = reader.ReadByte();
                info.overall = reader.ReadByte();
                info.extraValue = reader.ReadByte();

                gameMgr.gameSituation.Happend(info);
                Debug.Log(info.ToString());
            }

            gameMgr.gameSituation.Sort();
        }

        /// <summary>
        /// 베이스 클로즈 상황에서의 기본 방어수비액션
        ///   - 실제 선수 조작이 있었을 떄 해당 선수가 baseTag 명령을 받도록 하여 마킹한다.
        /// </summary>
        /// <param name="tagPlayer"></param>
        /// <param name="tagBase"></param>
        /// <param name="tagType"></param>
        public void OnSend_N_MATCH_TAG( E_PLAYER_POSITION tagPlayer, DEFENSE_ACTION_BASE tagBase, BASE_TAG_TYPE tagType )
        {
            if (isDefenseControl == false)
                return;

            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_MATCH_TAG);

            PacketWriter writer = netMgr.PacketEx( PROTOCOL_TYPE_AX.N_MATCH_TAG, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Sends fielder, base and tag type as one byte each. The receiver passes them to
            // Setup_BaseTag.
            writer.Serialize( (byte)tagPlayer );
            writer.Serialize( (byte)tagBase );
            writer.Serialize( (byte)tagType );

            writer.SendPacketAx(false);
        }

        public void Recv_E_MATCH_TAG(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_MATCH_TAG);

            E_PLAYER_POSITION tagPlayer = (E_PLAYER_POSITION)reader.ReadByte();
            DEFENSE_ACTION_BASE tagBase = (DEFENSE_ACTION_BASE)reader.ReadByte();
            BASE_TAG_TYPE tagType = (BASE_TAG_TYPE)reader.ReadByte();

            gameMgr.defenseAIMgr.Setup_BaseTag(tagPlayer, tagBase, tagType);
        }

        public void Recv_E_BM_USER_OUT(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_BM_USER_OUT);

            // The penalty type is stored on the interface for every packet, but view mode is
            // switched on only for the offer type.
            byte type = reader.ReadByte();
            int userID = reader.ReadInt32();
            gameInterface.paneltyType = type;
            if (type == (int)PANELTY_TYPE.BM_PANELTY_OFFER)
            {
                gameInterface.OnViewMode(true);
            }
        }

        public void OnSend_N_STAFF_OPERATION( FieldType  fieldType, int staffID, int skillID)
        {
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_STAFF_OPERATION);

            // The staff messages are the only ones here sent with AES encryption.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_STAFF_OPERATION, PACKET_ENCRYPT_TYPE.pET_AES);

            // A single skill is sent with a count of 1, the same layout as the list overload.
            writer.Serialize((byte)1); // 몇 개 인지
            writer.Serialize((byte)fieldType);
            writer.Serialize( staffID );
            writer.Serialize( skillID );

            writer.SendPacketAx(false);
        }

        public void OnSend_N_STAFF_OPERATION(List<StaffSkillSendData> lstSkills)
        {
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_STAFF_OPERATION);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_STAFF_OPERATION, PACKET_ENCRYPT_TYPE.pET_AES);

            writer.Serialize((byte)lstSkills.Count); // 몇 개 인지
            for (int i = 0; i < lstSkills.Count; i++)
            {
                writer.Serialize((byte)lstSkills[i].fieldType);
                writer.Serialize(lstSkills[i].staffID);
                writer.Serialize(lstSkills[i].skillID);
            }

            writer.SendPacketAx(false);
        }

        public void Recv_E_STAFF_OPERATION(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_STAFF_OPERATION);

            int size = reader.ReadByte();

            for (int i = 0; i < size; ++i)
            {
                // Each entry activates a staff skill through the interface, using its side, skill
                // ID and ticket.
                int ticketID = reader.ReadInt32();
                FieldType fieldType = (FieldType)reader.ReadByte();
                int staffID = reader.ReadInt32();
                int skillID = reader.ReadInt32();
                gameMgr.gameInterface.OnActionStaffSkill(fieldType, skillID, ticketID);
            }
        }

        public void OnSend_N_STAFF_OPERATION_REFRESH()
        {
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_STAFF_OPERATION_REFRESH);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_STAFF_OPERATION_REFRESH, PACKET_ENCRYPT_TYPE.pET_AES);

            // The count written is actionCount, while the entries written are the Active or Action
            // skills. The receiver reads exactly count pairs, so the two numbers must agree.
            writer.Serialize((byte)gameMgr.awayTeam.sSkillMgr.actionCount); // 몇 개 인지
            for (int i = 0; i < gameMgr.awayTeam.sSkillMgr.lstSkills.Count; i++)
            {
                if (gameMgr.awayTeam.sSkillMgr.lstSkills[i].state == StaffSkillState.Active ||
                    gameMgr.awayTeam.sSkillMgr.lstSkills[i].state == StaffSkillState.Action)
                {
                    writer.Serialize(gameMgr.awayTeam.sSkillMgr.lstSkills[i].ticketID);
                    writer.Serialize(gameMgr.awayTeam.sSkillMgr.lstSkills[i].duration);
                }
            }

            writer.Serialize((byte)gameMgr.homeTeam.sSkillMgr.actionCount); // 몇 개 인지
            for (int i = 0; i < gameMgr.homeTeam.sSkillMgr.lstSkills.Count; i++)
            {
                if(gameMgr.homeTeam.sSkillMgr.lstSkills[i].state == StaffSkillState.Active ||
                    gameMgr.homeTeam.sSkillMgr.lstSkills[i].state == StaffSkillState.Action)
                {
                    writer.Serialize(gameMgr.homeTeam.sSkillMgr.lstSkills[i].ticketID);
                    writer.Serialize(gameMgr.homeTeam.sSkillMgr.lstSkills[i].duration);
                }
            }

            writer.SendPacketAx(false);
        }

        public void Recv_E_STAFF_OPERATION_REFRESH(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_STAFF_OPERATION_REFRESH);

            // Durations are matched by ticket, and only the first match is updated. A ticket with
            // no local skill is read and then dropped.
            int size = reader.ReadByte();
            for (int i = 0; i < size; ++i)
            {
                int ticket = reader.ReadInt32();
                int duration = reader.ReadInt32();
                for (int j = 0; j < gameMgr.awayTeam.sSkillMgr.lstSkills.Count; j++)
                {
                    if (gameMgr.awayTeam.sSkillMgr.lstSkills[j].ticketID == ticket)
                    {
                        gameMgr.awayTeam.sSkillMgr.lstSkills[j].SetDuration(duration);
                        break;
                    }
                }
            }
            size = reader.ReadByte();
            for (int i = 0; i < size; ++i)
            {
                int ticket = reader.ReadInt32();
                int duration = reader.ReadInt32();
                for (int j = 0; j < gameMgr.homeTeam.sSkillMgr.lstSkills.Count; j++)
                {
                    if (gameMgr.homeTeam.sSkillMgr.lstSkills[j].ticketID == ticket)
                    {
                        gameMgr.homeTeam.sSkillMgr.lstSkills[j].SetDuration(duration);
                        break;
                    }
                }
            }
        }

        public void OnSend_N_WATCHER_CHAT(int chatID)
        {
            Debug.Log("Send - " + PROTOCOL_TYPE_AX.N_WATCHER_CAHT);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_WATCHER_CAHT, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Sends only the chat ID. The receiver gets a name and an ID back and shows them
            // through the interface.
            writer.Serialize(chatID);

            writer.SendPacketAx(false);
        }

        //상대 시청자즉에서 채팅한거
        public void Recv_E_WATCHER_CHAT(PacketRead reader)
        {
            Debug.Log("Recv - " + PROTOCOL_TYPE_AX.E_WATCHER_CAHT);

            // The sender's name comes first as a string, then the chat ID.
            string name = reader.ReadString();
            int chatID = reader.ReadInt32();
            gameInterface.OnShowChat(name, chatID);
        }
        #endregion
    }
}
