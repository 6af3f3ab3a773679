/*
 * Shows both teams' lineups: team info, a tooltip, the pitcher with a stamina bar, and the
 * batters. Apply fills all of this from the game manager's away and home teams. Refresh re-applies
 * the pitcher and batter rows and marks the selection: the defending team's pitcher and the
 * attacking team's current batter. Init runs each team's Init, then Apply and Refresh. OnEnter
 * refreshes only when SetActive leaves the panel visible, which depends on
 * GameUISetting.isSimulLineup.
 */
using UnityEngine;

public class GameSimulLineupUI : UIBase , Match.IGameStateUI {

    Match.GameManager gameMgr {
        get { return Match.Instance.gameMgr; }
    }


    [System.Serializable]
    public class PitcherLineup {
        public GameLineupItem item_lineup = null;
        public UIProgressBar progress_Stamina = null;

        /// <summary>
        /// Pitcher rows pass sPitcherRec and false to the shared GameLineupItem, whereas batter
        /// rows pass sBatterRec and true.
        /// </summary>
        public void Apply(Match.Player pitcher ) {
            if(null != item_lineup ) {
                item_lineup.Apply( pitcher , pitcher.sPitcherRec , false);
            }

            RefreshStamina( pitcher );
        }

        public void RefreshStamina(Match.Player pitcher ) {
            if(null != progress_Stamina ) {
                UIUtil.SetProgressBar(progress_Stamina, pitcher.StaminaRate, true);
            }
        }

        public void SetSelect(bool bSelect) {
            item_lineup.SetSelected( bSelect );
        }
    }

    [System.Serializable]
    public class BatterLineup {
        public GameLineupItem item_lineup = null;
        
        public TweenPosition tween_Pos = null;

        public void Apply(Match.Player batter ) {
            if(null != item_lineup ) {
                item_lineup.Apply( batter , batter.sBatterRec , true);
            }

            // Starts the row back toward its unselected position and disables the tween. SetSelect
            // re-enables it, so a Refresh that calls Apply and then SetSelect leaves the tween
            // free to settle on the new selection.
            if(null != tween_Pos ) {
                tween_Pos.PlayReverse();
                tween_Pos.enabled = false;
            }
        }

        public void SetSelect(bool bSelect) {
            
            if(null != tween_Pos ) {
                tween_Pos.enabled = true;
            }
            // The row animates only when the selection actually changes, and the check reads
            // isSelected before it is updated below. A row that stays selected is played
            // forward again so the reverse begun in Apply cannot carry it back.
            if(null != tween_Pos && false == bSelect && item_lineup.isSelected ) {
                tween_Pos.PlayReverse();
            }
            if(null != tween_Pos && bSelect ) {
                tween_Pos.PlayForward();
            }

            item_lineup.SetSelected( bSelect );
        }
    }

    [System.Serializable]
    public class Team {
        public Unit.TeamInfoUI unit_TeamInfo = null;

        public GameSimulToolTipItem item_ToolTip = null;

        public PitcherLineup item_Pitcher = null;

        public BatterLineup[] item_Batters = null;


        public void Init() {
            if(null != item_ToolTip ) {
                item_ToolTip.Init();
            }            
        }


        public void Apply(Match.Team team ) {
            if(null != unit_TeamInfo ) {
                unit_TeamInfo.Apply( team.teamInfo , false );
                unit_TeamInfo.SetUserNameColor( team.isMyTeam? CustomColor.Color_07 : CustomColor.Color_11 );
            }

            if(null != item_ToolTip ) {
                // In an all-star game the tooltip is hidden and not filled.
                if(Match.Instance.gameMgr.isAllStar)
                    item_ToolTip.SetActive(false);
                else
                {
                    item_ToolTip.SetActive(true);
                    item_ToolTip.Apply(team);
                }
            }

            if(item_Pitcher != null ) {
                item_Pitcher.Apply(team.pitcher);
            }

            
            if(null != item_Batters ) {
                // Only as many rows as both the widget array and the team's batters hold are
                // filled. Extra widgets keep their old contents, and null batters or widgets are
                // skipped.
                int count = Mathf.Min( item_Batters.Length , team.batters.Length );

                for(int i = 0; i < count; ++i ) {
                    if(null != item_Batters[i] && null != team.batters[i] ) {
                        item_Batters[i].Apply( team.batters[i] );
                    }
                }
            }
        }

        /// <summary>
        /// 라인업 갱신. (해당팀이 수비이면 투수를 선택상태로 표기.)
        /// </summary>
        /// <param name="team"></param>
        /// <param name="bAttack"></param>
        public void Refresh(Match.Team team , bool bAttack ) {
            if(item_Pitcher != null ) {
                item_Pitcher.Apply(team.pitcher);
                // Pitcher selection is the inverse of bAttack, so only the defending team's
                // pitcher is highlighted.
                item_Pitcher.SetSelect(!bAttack);
            }

            if(null != item_Batters ) {
                int count = Mathf.Min( item_Batters.Length , team.batters.Length );

                for(int i = 0; i < count; ++i ) {
                    if(null != item_Batters[i] && null != team.batters[i] ) {
                        item_Batters[i].Apply( team.batters[i] );
                        // A batter is selected only when its batterIdx equals the team's
                        // curBattingOrder and the team is attacking, so every batter row on the
                        // defending side is deselected.
                        item_Batters[i].SetSelect( team.batters[i].batterIdx == team.curBattingOrder && bAttack );
                    }
                }
            }
        }

    }


    [SerializeField]
    Team awayTeam = null;

    [SerializeField]
    Team homeTeam = null;


    public override void Init()
    {
        base.Init();

        if(null != awayTeam ) {
            awayTeam.Init();
        }
        if(null != homeTeam ) {
            homeTeam.Init();
        }

        // Apply runs before Refresh because Refresh sets only the pitcher and batter rows and the
        // selection, not the team info or tooltip.
        Apply();
        Refresh();
    }

    public void Apply() {
        if(null != awayTeam ) {
            awayTeam.Apply( gameMgr.awayTeam );
        }
        if(null != homeTeam ) {
            homeTeam.Apply( gameMgr.homeTeam );
        }
    }

    public void Refresh() {        
        if(null != awayTeam ) {
            // The attack flag comes from comparing each team with gameMgr.attackTeam by reference.
            awayTeam.Refresh(gameMgr.awayTeam , gameMgr.awayTeam == gameMgr.attackTeam );
        }
        if(null != homeTeam ) {
            homeTeam.Refresh(gameMgr.homeTeam , gameMgr.homeTeam == gameMgr.attackTeam );
        }
    }


    public void OnEnter(Match.StateType state ) {
        SetActive( state );
        if(false == isActive ) return;

        Refresh();
    }

    public void OnUpdate(Match.StateType state ) {
        
    }


    public void OnExit(Match.StateType state ) {

    }




    /// <summary>
    /// 상태에 맞춰 Active설정.
    /// </summary>
    /// <param name="state"></param>
    public void SetActive(Match.StateType state ) {
        bool bActive = false;

        // In the listed play states, visibility follows GameUISetting.isSimulLineup, which
        // GameSimulMenuUI.OnLineup flips. All other states hide the panel.
        switch(state) {
            case Match.StateType.PitcherAdmission :
            case Match.StateType.BatterAdmission :
            case Match.StateType.PlayerStatusView :
            case Match.StateType.PitchAndSteal :
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
            case Match.StateType.HomeRun:
            case Match.StateType.Score:
                bActive = GameUISetting.isSimulLineup ? true : false;
                break;
        }
        SetActive( bActive );
    }
}
