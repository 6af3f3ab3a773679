/*
 * Holds the selection on the substitution screen: the player chosen to leave (out) and the player
 * chosen to come in (in), each as a PlayerChangeData. Init starts the change manager for attack or
 * defence and preselects a default main player. After that, SelectPlayer updates the pair on every
 * tap, and JudgeState maps the pair to a ChangingStep. Reset clears the pair and the manager,
 * while ChangeReset resets the manager and picks the default again. The team, the side and the
 * change manager are all read live from the GameManager.
 */
using Match;
using UnityEngine;
using System;

namespace MatchPlayerChange
{
    [Serializable]
    public class CacheData
    {
        public Match.PlayerChangeData outPlayerData { get; private set; }
        public Match.Player outPlayer { get { return (outPlayerData != null) ? outPlayerData.player : null; } }

        public Match.PlayerChangeData inPlayerData { get; private set; }
        public Match.Player inPlayer { get { return (inPlayerData != null) ? inPlayerData.player : null; } }

        /// <summary>
        /// True only once both a leaving player and an entering player are chosen.
        /// </summary>
        public bool isChangable { get { return (outPlayer != null && inPlayer != null) ? true : false; } }

        public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
        public Match.MatchChangeManager changeMgr { get { return gameMgr.changeMgr; } }
        public Match.Team myTeam { get { return (gameMgr.attackTeam.isMyTeam) ? gameMgr.attackTeam : gameMgr.defenseTeam; } }
        public bool isOffenceTeam { get { return (gameMgr.attackTeam.isMyTeam == true) ? true : false; } }
        /// <summary>
        /// After the first inning, a starting pitcher as out player returns false at once.
        /// Otherwise, an out player flagged as pitcher whose main position is P, SP, RP or CP
        /// returns true when element 5 of its pitcher record is zero. For example, a relief pitcher
        /// in inning 4 with record[5] of 0 gives true. With no out player the result is false.
        /// </summary>
        public bool isImpossibleChange
        {
            get
            {
                if (outPlayer != null)
                {
                    if (gameMgr.gameInfo.inning != 1)
                    {
                        if (outPlayer.position == PlayerPosition.SP)
                        {
                            return false;
                        }
                    }

                    if (outPlayer.isPitcher == true)
                    {
                        if (outPlayer.playerBase.mainPosition == PlayerPosition.P ||
                            outPlayer.playerBase.mainPosition == PlayerPosition.SP ||
                            outPlayer.playerBase.mainPosition == PlayerPosition.RP ||
                            outPlayer.playerBase.mainPosition == PlayerPosition.CP)
                        {
                            if (outPlayer.recorder.pitcherRecord.record[5] == 0)
                            {
                                return true;                                
                            }
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// The manager must be started before the default is selected, because mainPlayers is read
        /// from it: index 3 when attacking, index 0 when defending.
        /// </summary>
        public void Init()
        {
            changeMgr.Start(isOffenceTeam);

            SelectPlayer((isOffenceTeam == true) ? changeMgr.mainPlayers[3] : changeMgr.mainPlayers[0]);
        }

        public void Reset()
        {
            outPlayerData = null;
            inPlayerData = null;

            changeMgr.Clear();
        }

        public void ChangeReset()
        {
            changeMgr.Reset();

            ResetPlayer();
        }

        /// <summary>
        /// Clears both choices, so SelectPlayer takes its no-out-player branch and sets the default
        /// as the out player.
        /// </summary>
        public void ResetPlayer()
        {
            outPlayerData = null;
            inPlayerData = null;
            
            SelectPlayer((isOffenceTeam == true) ? changeMgr.mainPlayers[3] : changeMgr.mainPlayers[0]);
        }

        /// <summary>
        /// Updates the out/in pair for a tapped player. With no out player yet, a sub becomes the
        /// in player and a main player becomes the out player. When attacking, a sub toggles as the
        /// in player (tapping the same ID clears it), and a main player always becomes the out
        /// player. When defending, the tap is compared with both current choices. If both choices
        /// end up null, the default main player is restored as out, so the pair is never empty
        /// after this call.
        /// </summary>
        public void SelectPlayer(Match.PlayerChangeData _player)
        {
            if (outPlayer == null)
            {
                if (_player.lineupData.IsSubPosition())
                {
                    inPlayerData = _player;
                }
                else
                {
                    outPlayerData = _player;
                }
            }
            else
            {
                if (isOffenceTeam)
                {
                    if (_player.lineupData.IsSubPosition())
                    {
                        if (inPlayer != null && inPlayer.playerID == _player.playerID)
                        {
                            inPlayerData = null;
                        }
                        else
                        {
                            inPlayerData = _player;
                        }
                    }
                    else
                    {
                        if (outPlayer != null && outPlayer.playerID == _player.playerID)
                        {
                            outPlayerData = _player;
                        }
                        else
                        {
                            outPlayerData = _player;
                        }
                    }
                }
                else
                {
                    // Tapping the out player again promotes a non-sub in player to out and clears
                    // in. With no in player this leaves out null until the default is restored at
                    // the end.
                    if (outPlayer.playerID == _player.playerID)
                    {
                        if (inPlayer != null && inPlayer.lineupData.IsSubPosition())
                        {
                            // InPlayer의 보조 포지션으로 교체 시도 -> 아무 변동 없음.
                        }
                        else
                        {
                            outPlayerData = inPlayerData;
                            inPlayerData = null;
                        }
                    }
                    else
                    {
                        if (inPlayer == null)
                        {
                            if (_player.lineupData.IsSubPosition())
                            {
                                inPlayerData = _player;
                            }
                            else
                            {
                                // A main player whose pitcher status differs from the out player's
                                // replaces out. One of the same kind becomes the in player; for
                                // example, with a fielder out, tapping another fielder sets up a
                                // swap between two main players.
                                if ((outPlayer.lineupData.IsPitcherPosition() != _player.player.lineupData.IsPitcherPosition()) == true)
                                {
                                    outPlayerData = _player;
                                    inPlayerData = null;
                                }
                                else
                                {
                                    inPlayerData = _player;
                                }
                            }
                        }
                        else
                        {
                            if (inPlayer.playerID == _player.playerID)
                            {
                                // InPlayer 교체 시도 -> inPlayer Null
                                inPlayerData = null;
                            }
                            else
                            {
                                // A sub, or a main player with the same pitcher status, replaces
                                // the in player. A main player with the other status restarts the
                                // pair with itself as the out player.
                                if (_player.lineupData.IsSubPosition() == false && (outPlayer.lineupData.IsPitcherPosition() != _player.player.lineupData.IsPitcherPosition()) == true)
                                {
                                    outPlayerData = _player;
                                    inPlayerData = null;
                                }
                                else
                                {
                                    // inPlayer, OutPlayer 교체 시도 -> 해당 선수로 교체
                                    inPlayerData = _player;
                                }
                            }
                        }
                    }
                }
            }

            if (outPlayer == null && inPlayer == null)
            {
                outPlayerData = (isOffenceTeam == true) ? changeMgr.mainPlayers[3] : changeMgr.mainPlayers[0]; 
            }
        }

        /// <summary>
        /// Both players set gives Changeable, only out gives MainSelect, only in gives SubSelect,
        /// and neither gives None.
        /// </summary>
        public ChangingStep JudgeState()
        {
            if (outPlayer != null)
            {
                if (inPlayer == null)
                {
                    return ChangingStep.MainSelect;
                }
                else
                {
                    return ChangingStep.Changeable;
                }
            }
            else
            {
                if (inPlayer == null)
                {
                    return ChangingStep.None;
                }
                else
                {
                    return ChangingStep.SubSelect;
                }
            }
        }
    }
}
