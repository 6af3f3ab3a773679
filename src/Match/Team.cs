using UnityEngine;
using System.Collections.Generic;
using System;

namespace Match
{
    /// <summary>
    /// One side of a match. It owns the batting order, pitching staff, defensive map, change list,
    /// pitch statistics and staff skill objects. Initialize must run before any other member is
    /// used.
    /// </summary>
    public class Team
    {
        //	// Private.

        GameManager gameMgr
        {
            get { return Instance.gameMgr; }
        }

        bool bPlay = false;
        int userCode = -1;

        //	// Public.
        public Team()
        {
        }


        //	//	public
        public TeamInfo teamInfo { get; private set; }

        public ControlType controlType
        {
            private get; set;
        }
        
        public MatchPlayerStatus matchPlayerState
        {
            get; set;
        }


        //	read only.
        /// <summary>
        /// 해당 팀이 사용자 팀인가?
        /// 사용자가 설계하는 것이 아닌, 서버에서 결정한 정보를 근거로 한 결과이다.
        /// </summary>
        /// <value><c>true</c> if this instance is my team; otherwise, <c>false</c>.</value>
        public bool isMyTeam
        {
            get { return bPlay; }
        }

        /// <summary>
        /// 컨트롤 가능한가?
        /// </summary>
        public bool isControl
        {
            // Control needs both a player control type and the server-assigned user-team flag. An
            // AI-controlled user team is not controllable.
            get { return (controlType == ControlType.Player && isMyTeam) ? true : false; }
        }

        public bool isAI
        {
            // When the control type is AI, only the main client drives it. isAI3 picks the
            // watch-mode variant instead when the game is being watched.
            get { return ((controlType == ControlType.AI) && gameMgr.gameInfo.mainClient) ? true : false; }
        }

        public bool isAI2
        {
            get { return ((controlType == ControlType.AI) && gameMgr.isWatch) ? true : false; }
        }

        public bool isAI3
        {
            get
            {
                return gameMgr.isWatch ? isAI2 : isAI;
            }
        }

        /// <summary>
        /// 주자를 밟은 포수가 포스아웃을 시키지 않고 tag 업을 시킬 수 있는지 여부.
        /// </summary>
        public bool catcherLead
        {
            get { return isControl && gameMgr.isCatcherLead; }
        }

        /// <summary>
        /// 자동 송구 기능을 활성화할 지 여부.
        /// </summary>
        public bool autoDefThrow
        {
            get
            {
                return isControl && gameMgr.isAutoThrow;
            }
        }

        /// <summary>
        /// 자동 주루 기능을 활성화할지 여부
        /// </summary>
        public bool autoBaseRun
        {
            get
            {
                return isControl && gameMgr.isAutoRunning;
            }
        }


        /// <summary>
        /// 팀이 매치 도중에 몇번 pause를 했는지?
        /// </summary>
        public int pauseCount
        {
            get; set;
        }


        /// <summary>
        /// 투수 교체를 했는지 여부.
        /// </summary>
        public bool isPitcherChange
        {
            get; set;
        }

        /// <summary>
        /// 수비 포지션들
        /// </summary>
        public Dictionary<PlayerPosition, Player> defender { get; private set; }

        /// <summary>
        /// 타순
        /// </summary>
        public Player[] batters { get; private set; }

        /// <summary>
        /// 투수진
        /// </summary>
        public Player[] pitchers { get; private set; }

        /// <summary>
        /// 주전 포수
        /// </summary>
        public Player catcher
        {
            get { return defender[ PlayerPosition.C ]; }
        }

        /// <summary>
        /// 주전 투수
        /// </summary>
        public Player pitcher
        {
            get { return defender[ PlayerPosition.P ]; }
        }

        /// <summary>
        /// 현재 타자.
        /// </summary>
		public Player curBatter
		{
			get 
			{
				// Throws if curBattingOrder is past the batters array. The order wraps after 8, so
				// batters needs at least 9 slots.
				return batters[curBattingOrder];
			} // get
		} // curBatter

        /// <summary>
        /// 현재 타자가 몇 번 타순 인가.
        /// </summary>
        public int curBattingOrder { get; private set; }

        /// <summary>
        /// 플레이어 변경 알려 줄 때 사용하는 타입. ( 이닝 종료 후에 바뀐 플레이어들 갱신 )
        /// </summary>
        public E_PLAYER_POSITION changePlayerRole { get; set; }

        /// <summary>
        /// 플레이어 변경 리스트.
        /// </summary>
        public List<ChangeViewData> changeList { get; set; }

        /// <summary>
        /// 투구 분석을 위해 볼의 좌표로 유효성 검증을 하기 위해 가지고 있는 zone
        /// ( 스트라이크 존 포함 )
        /// </summary>
        public Rect[] pitchAnalysisZone { get; set; }

        /// <summary>
        /// 투구 분석을 하기 위해 볼이 통과 할 때 마다 특정 zone의 데이터 값을 인크리멘트한다.
		/// 25 개이다. p_analysis 의 0 ~ 24
        /// </summary>
        public ushort[] pitchAnalysis { get; set; }

        /// <summary>
        /// 투구 타입의 갯수. 투수의 결과 화면에 보여주기 위한 데이터이다.
		/// 8 개 리포트.
        /// </summary>
        public ushort[] pitchTypeAnalysis { get; set; }

        /// <summary>
        /// defense formation data. ( 수비 포메이션 데이터 )
        /// </summary>
        public DefenseFormationData defenseForm { get; set; }



        //	// read only.
        #region staff

        public StaffBase managerStaff
        {
            // Staff slots are fixed by index: manager 1, pitcher 2, batter 3, head 4. The staffs
            // array must have at least 5 entries.
            get { return teamInfo.staffs != null ? teamInfo.staffs[1] : null; } // 반드시 1 번 인덱스
        }

        public StaffBase batterStaff
        {
            get { return teamInfo.staffs != null ? teamInfo.staffs[3] : null; } // 반드시 3 번 인덱스
        }

        public StaffBase pticherStaff
        {
            get { return teamInfo.staffs != null ? teamInfo.staffs[2] : null; } // 반드시 2 번 인덱스
        }

        public StaffBase headStaff
        {
            get { return teamInfo.staffs != null ? teamInfo.staffs[4] : null; } // 반드시 4 번 인덱스
        }

        //. 스킬 매니저
        public StaffSkillManager sSkillMgr { get; set; }

        //. 스킬 캐스터
        public StaffSkillCaster sSkillCaster { get; set; }
        #endregion staff

        /// <summary>
        /// Returns false, leaving the team partly built, as soon as any player fails to place. The
        /// arrays must be sized before LocatePosition runs, because it indexes them.
        /// </summary>
        public bool Initialize( TeamInfo teamInfo )
	    {
		    userCode = teamInfo.userCode;
		    this.teamInfo = teamInfo;
			
		    controlType = ControlType.Player;
		    matchPlayerState = MatchPlayerStatus.Init;
			
		    bPlay = teamInfo.bPlay;
			
		    defender = new Dictionary<PlayerPosition, Player>( );

		    // The array sizes come from teamInfo. Player indices outside these bounds are silently
		    // skipped in LocatePosition.
		    batters = new Player[ teamInfo.batterCount ];
		    pitchers = new Player[ teamInfo.pitcherCount ];
			
		    for(int i = 0; i < teamInfo.players.Length; ++i)
		    {
                PlayerBase player = teamInfo.players[i];
                if (player == null)
                {
                    continue;
                }
                    
                // Null entries in teamInfo.players are skipped, so gaps in the roster leave null
                // slots in batters and pitchers.
                Player newPlayer = new Player(player, false);
                    
                if (!LocatePosition(newPlayer))
                {
                    return false;
                }
		    }
		    
		    curBattingOrder = 0;

		    changeList = new List<ChangeViewData>();

		    pitchAnalysis = new ushort[ 25 ];
		    for(int i = 0; i < pitchAnalysis.Length; ++i)
		    {
			    pitchAnalysis[ i ] = 0;
		    } // for i

		    pitchTypeAnalysis = new ushort[ 8 ];
		    for( int i = 0; i < pitchTypeAnalysis.Length; ++i )
		    {
			    pitchTypeAnalysis[ i ] = 0;
		    } // for i
			
		    defenseForm = new DefenseFormationData();
		    defenseForm.formationId = 0;
		    defenseForm.adjustFormId = 0;

			//스태프
			#region
			sSkillMgr = new StaffSkillManager();
		    // The skill manager reads the head and manager staff, so teamInfo must be assigned
		    // before this call.
		    sSkillMgr.Initialize(teamInfo.fieldType, headStaff, managerStaff);
			// No caster exists until ChangeCaster picks manual or automatic.
			sSkillCaster = null;
		    #endregion

            return true;
        }

	    /// <summary>
	    /// Places a player into the batting order, the pitching staff and the defense. One player
	    /// can fill both a batting slot and a pitching slot. A later player with the same slot or
	    /// position overwrites the earlier one.
	    /// </summary>
	    public bool LocatePosition(Player player)
	    {
		    // 플레이어가 팀에 포지션을 보유 하고 있는 지 확인.
            if (player == null)
            { 
                return false;
            }

	    	PlayerBase playerBase = player.playerBase;
			player.isHomeTeam = ( teamInfo.fieldType == FieldType.Home ) ? true : false;
	    	
	    	if( ( 0 <= playerBase.batterIndex ) && ( playerBase.batterIndex < batters.Length ) )
	    	{
				batters[ playerBase.batterIndex ] = player;

				// Bench batters carry PlayerPosition.Max and get a batting slot but no defensive
				// position.
				if( playerBase.batterPosition < PlayerPosition.Max )
				{
					if( defender.ContainsKey( playerBase.batterPosition ) )
					{
						defender[ playerBase.batterPosition ] = player;
					}
					else
					{
						defender.Add( playerBase.batterPosition, player );
					} // if else
				} // battablePos
		    } // if

		    if(( 0 <= playerBase.pitcherIndex ) && ( playerBase.pitcherIndex < pitchers.Length ) )
		    {
				pitchers[ playerBase.pitcherIndex ] = player;

				// Only the starter index becomes the defensive pitcher. Other pitchers stay in the
				// pitchers array only.
				if( playerBase.pitcherIndex == teamInfo.starter )
				{
					if( defender.ContainsKey( PlayerPosition.P ) )
					{
						defender[ PlayerPosition.P ] = player;
					}
					else
					{
						defender.Add( PlayerPosition.P, player );
					} // if else
				}
		    } // if

            //. 시너지 체크해서 선수에게 시너지 스킬 추가
            List<SynergyData> synergyList = teamInfo.synergyIDs.GetAdjustSynergyList(playerBase.playerID);
            if (synergyList != null)
            {
                for (int arrayNo = 0; arrayNo < synergyList.Count; ++arrayNo)
                {
                    // 시너지는 각성 체크 하지 않음.
                    player.AddSkill(synergyList[arrayNo].skillUID, false);
                }
            }
		    
		    return true;
	    }
	    
	    /// <summary>
	    /// Builds a 5x5 grid of zones: the 3x3 strike zone plus a ring of one cell on every side.
	    /// Indices run row by row from the top-left, so zone 12 is the strike-zone centre. The
	    /// outer edges get another 10 units so wide balls still land in an edge cell.
	    /// </summary>
	    public void RefreshPitchAnalysisZone()
	    {
		    float strikeZoneWidth = Utility.strikeZoneSize.width;
		    float strikeZoneHeight = Utility.strikeZoneSize.height;
		    float strikeZoneYMin = Utility.strikeZoneSize.yMin;
		    
		    float divX = strikeZoneWidth / 3.0f;
		    float divY = strikeZoneHeight / 3.0f;
			
		    float posX = ( -strikeZoneWidth * 0.5f );
		    float posY = ( strikeZoneYMin + strikeZoneHeight );
			
		    // 분석 데이터의 범위를 밖으로 하나씩 더 넓힌다.
		    // 이렇게 하지 않으면 침대 각 선상에 걸친 볼에 대해서는 데이터 미 집계가 발생 할 수 있다.
		    
		    posX -= divX;
		    // posY is the top edge, and rows go downward as zoneCount / 5 grows.
		    posY += divY;
	    	
		    if( pitchAnalysisZone == null )
		    {
			    pitchAnalysisZone = new Rect[ 25 ];
		    }
		    
		    // Example: zone 7 is in row 1 and column 2, the top-middle cell of the strike zone.
		    for(int zoneCount = 0; zoneCount < 25; ++zoneCount)
		    {
			    pitchAnalysisZone[ zoneCount ].xMin = ( posX + ( divX * ( zoneCount % 5 ) ) );
			    pitchAnalysisZone[ zoneCount ].yMax = ( posY - ( divY * ( zoneCount / 5 ) ) );
			    
			    pitchAnalysisZone[ zoneCount ].xMax = ( pitchAnalysisZone[ zoneCount ].xMin + divX );
			    pitchAnalysisZone[ zoneCount ].yMin = ( pitchAnalysisZone[ zoneCount ].yMax - divY );
			    
			    if( 0 == (zoneCount % 5) ) // 왼쪽
			    {
				    pitchAnalysisZone[ zoneCount ].xMin -= 10.0f;
			    }
			    
			    if( 4 == (zoneCount % 5) ) // 오른쪽
			    {
				    pitchAnalysisZone[ zoneCount ].xMax += 10.0f;
			    }
			    
			    if( 0 == (zoneCount / 5) ) // 위
			    {
				    pitchAnalysisZone[ zoneCount ].yMax += 10.0f;
			    }
			    
			    if( 4 == (zoneCount / 5) ) // 아래
			    {
				    pitchAnalysisZone[ zoneCount ].yMin -= 10.0f;
			    }
		    }
	    }
        
        //. 볼의 위치를 받아서 투구 분석 를 인크리멘트 해 준다.
        public void IncPitchAnalysisData( Vector2 ballPos, PitchType pitchType )
        {
            // Balls with PitchType.Max are not counted. A ball outside all 25 zones updates
            // neither counter, so the two totals stay equal.
            if( ( null == pitchAnalysisZone ) || ( PitchType.Max == pitchType ) )
            {
                return;
            }
            
            for( int zoneCount = 0; zoneCount < pitchAnalysisZone.Length; ++zoneCount )
            {
                if( pitchAnalysisZone[ zoneCount ].Contains( ballPos ) == true )
                {
                    pitchAnalysis[ zoneCount ]++;
                    // The pitch type is counted only when a zone matched. pitchTypeAnalysis has 8
                    // slots, so the cast value must be below 8.
                    pitchTypeAnalysis[ ( int )pitchType ]++;
                    break;
                } // if
            } // for
        }

        public void Update()
        {
        }


        /// <summary>
        /// 타순을 증가 시킨다.
        /// </summary>
        public void IncBattingOrder()
        {
            // Wraps after the ninth batter, from 8 back to 0, no matter how long batters is.
            ++curBattingOrder;
            
            if( curBattingOrder > 8 )
            {
                curBattingOrder = 0;
            }
        }

        /// <summary>
        /// 타순을 세팅한다.
        /// </summary>
        public void SetBattingOrder( int index )
        {
            curBattingOrder = index;
            
            // Values over 8 fall back to 0. Negative values are kept and will throw when curBatter
            // is read.
            if( curBattingOrder > 8 )
            {
                curBattingOrder = 0;
            }
        }

        /// <summary>
        /// 타자와 투수들을 비활성화한다.
        /// </summary>
        public void ClearPlayer()
        {
            for(int i = 0; i < batters.Length; ++i)
            {
                if( batters[ i ] != null )
                {
                    batters[ i ].SetActive( false );
                } // if
            } // for i
            
            for(int i = 0; i < pitchers.Length; ++i)
            {
                if( pitchers[ i ] != null )
                {
                    pitchers[ i ].SetActive( false );
                } // if
            } // for i
        }

        public void OnNextBatter()
        {
            if( curBatter.playerRole == E_PLAYER_POSITION.ePP_BATTER) 
            {
                curBatter.SetActive(false);
            } // if
        }
        
        /// <summary>
        /// 타자 리스트. 에서 해당 슬롯을 찾아온다.
        /// </summary>
        public Player FindBatterByIndex(int slotIndex)
        {
            foreach(Player player in batters)
            {
                if (player == null)
                {
                    continue;
                }

                if (player.playerBase.batterIndex == slotIndex)
                {
                    return player;
                }
            }

            return null;
        }

        /// <summary>
        /// 타자 리스트. 에서 해당 ID를 찾아온다.
        /// </summary>
        public Player FindBatter(int playerID)
        {
            return FindPlayer( playerID, batters );
        }
        
        public Player FindPitcher( int playerID )
        {
            return FindPlayer( playerID, pitchers );
        } // FindPitcher
        
        private Player FindPlayer( int playerID, Player[] lstPlayers )
        {
            foreach(Player player in lstPlayers)
            {
                if (player == null)
                {
                    continue;
                }

                if (player.playerID == playerID)
                {
                    return player;
                }
            }
            
            return null;
        }

        //. PlayerID 로 Player Instance 를 찾는다.
        // 결과시 최종상태의 playerID 가지고 간다.
        public Player FindPlayer(int playerUID)
        {
         	foreach(Player player in batters)
            {
                if (player == null)
                {
                    continue;
                }

                if (player.playerID == playerUID)
                {
                    return player;
                }
            }
            
            foreach(Player player in pitchers)
            {
                if (player == null)
                {
                    continue;
                }

                if (player.playerID == playerUID)
                {
                    return player;
                }
            }
            
            return null;
        }
        
        //. 플레이어 교체.
        public bool ChangePlayer( int outPlayerID, int inPlayerID )
        {
            Player outPlayer = this.FindPlayer( outPlayerID );
            Player inPlayer = this.FindPlayer( inPlayerID );
            
            if( ( outPlayer == null ) || ( inPlayer == null ) )
            {
                return false;
            } // if
            
            if( outPlayer.isLineupSubPlayer )
            {
                Debug.LogErrorFormat( "out는 후보여서는 안됨!! in이 후보여야함!!" );
                return false;
            } // if
            
            if( inPlayer.lineupData.Equals( outPlayer.lineupData ) )
            {
                return false;
            } // if
            
            ChangeViewData.ChangeType changeType = ChangeViewData.ChangeType.None;

            // In all-star games a lineup pitcher may also come in as a substitute.
            if( inPlayer.isLineupSubPlayer || ( gameMgr.isAllStar && inPlayer.isLineupPitcher) )
            {
                // 타자 교체
                if( 0 <= outPlayer.batterIdx )
                {
                    // A substitute with a batting slot takes the outgoing player's slot and moves
                    // the outgoing player into its own slot. This is a two-way swap, not a
                    // removal.
                    batters[ outPlayer.batterIdx ] = inPlayer;
                    
                    if( 0 <= inPlayer.batterIdx )
                    {
                        batters[ inPlayer.batterIdx ] = outPlayer;
                    } // if
                } // if
                
                // 포지션 변경
                if( outPlayer.pitcherPos != PlayerPosition.None )
                {
                    //. 투수라면
                    defender[ PlayerPosition.P ] = inPlayer;
                            
                    // Bench players have batterPos None or Max, so they leave no defensive
                    // position for the outgoing player.
                    if( ( inPlayer.batterPos != PlayerPosition.None ) 
                    	&& ( inPlayer.batterPos != PlayerPosition.Max ) )
                    {
                        defender[ inPlayer.batterPos ] = outPlayer;
                    }
                }
                else
                {
                    //. 타자면
                    defender[ outPlayer.batterPos ] = inPlayer;
                    
                    if( ( inPlayer.batterPos != PlayerPosition.None ) 
                    	&& ( inPlayer.batterPos != PlayerPosition.Max ) )
                    {
                        defender[ inPlayer.batterPos ] = outPlayer;
                    }
                }
                
                // 라인업 교체
                if( outPlayer.isLineupPitcher && inPlayer.isLineupPitcher)
                {
                    LineupData.SwapPitcher(outPlayer.lineupData, inPlayer.lineupData );

                    //. 투수 교체 대비.
                    isPitcherChange = true;
                }
                else
                {
                    LineupData.SwapPlayer(outPlayer.lineupData, inPlayer.lineupData );
                }
                
                // Playertype 교체
                E_PLAYER_POSITION changeTemp = outPlayer.playerRole;
                outPlayer.playerRole = inPlayer.playerRole;
                inPlayer.playerRole = changeTemp;
                
                changeType = ChangeViewData.ChangeType.PlayerChange;
                
				// Without DH, the batting record always changes. The pitching record also changes
				// when a pitcher is involved in either side or holds the P slot.
				if( !( gameMgr.isWithDH ) )
				{
					// DH 없을 경우.
					GameRecorder.OnChangePlayer( inPlayer, outPlayer, true );
					
					//. 타격 순서 + 투수 교체의 경우, 투수 쪽 정보도 갱신해 준다.
					if( inPlayer.isPitcher || outPlayer.isLineupPitcher 
						|| ( defender[ PlayerPosition.P ] == inPlayer ) || ( defender[ PlayerPosition.P ] == outPlayer ) )
					{
						GameRecorder.OnChangePlayer( inPlayer, outPlayer, false );
					}
				}
				else
				{
					// With DH, a pitcher coming in is recorded on the pitching side only, and
					// anyone else on the batting side only.
					GameRecorder.OnChangePlayer( inPlayer, outPlayer, !( inPlayer.isLineupPitcher ) );
				} // if else
            }
            else
            {
                // 포지션 교체
                defender[ outPlayer.batterPos ] = inPlayer;
                defender[ inPlayer.batterPos ] = outPlayer;
                
                E_PLAYER_POSITION changeTemp = outPlayer.playerRole;
                outPlayer.playerRole = inPlayer.playerRole;
                inPlayer.playerRole = changeTemp;
                
                LineupData.SwapDefensePosition(outPlayer.lineupData, inPlayer.lineupData );
                
                changeType = ChangeViewData.ChangeType.PositionChange;
            } // if else
            
            if( changeType != ChangeViewData.ChangeType.None )
            {
                //. 탑뷰 체인지 리스트에 추가
                changeList.Add( new ChangeViewData( inPlayer, outPlayer, changeType ) );
            } // if
            
            //. 교체 플레이어는 보너스를 갱신 시켜줘야 함.
            inPlayer.playerStatus.RefreshStatus();
            
            return true;
        }

        /// <summary>
        /// 15. 1차 투수 교체시 원하는 불펜 선수 교체 수치 수정
        /// </summary>
        public List<Player> GetChangeableSubPitchers()
        {
            if (pitchers == null)
            {
                return null;
            }
            
            List<Player> lst = new List<Player>();
            for (int i = 0; i < pitchers.Length; ++i)
            {
                if (pitchers[i] == null)
                {
                    continue;
                }

                if( pitchers[i].isChangable == false )
                {
                    continue;
                }
                
                // Only relievers and closers that can still be changed qualify. In all-star games
                // every changeable pitcher qualifies.
                if( pitchers[i].pitcherPos == PlayerPosition.RP
                    || pitchers[i].pitcherPos == PlayerPosition.CP
                    || gameMgr.isAllStar )
                {
                    lst.Add( pitchers[i] );
                }
            }

            return lst;
        }

        public List<Player> GetChangeableSubBatters()
        {
            List<Player> lst = new List<Player>();
            for (int i = 0; i < batters.Length; ++i)
            {
                if (batters[i] == null)
                {
                    continue;
                }
                
                if( batters[i].isChangable == false )
                {
                    continue;
                }
                
                // Max marks a batter who has no field position, meaning a bench player.
                if( batters[i].batterPos == PlayerPosition.Max )
                {
                    lst.Add( batters[i] );
                }
            }
            
            return lst;
        }

       

        /// <summary>
        /// 교체 리스트를 공격용으로 정렬 하는 코드.
        /// </summary>
        public void ChangeListSortForAttack()
        {
            changeList.Sort( ChangeViewData.SortAttack );
        }
        
        /// <summary>
        /// 교체 리스트를 수비용으로 정렬 하는 코드.
        /// </summary>
        public void ChangeListSortForDefense()
        {
            changeList.Sort( ChangeViewData.SortDefense );
        }
        
        /// <summary>
        /// 스킬 캐스터 교체 (수동 / 자동)
        /// </summary>
        public void ChangeCaster(StaffSkillCasterType casterType)
        {
            // Replaces any existing caster. Unknown types leave the current caster unchanged,
            // which may still be null.
            switch (casterType)
            {
                case StaffSkillCasterType.Manual:
                    sSkillCaster = new ManualSkillCaster();
                    break;
                case StaffSkillCasterType.Auto:
                    sSkillCaster = new AutoSkillCaster();
                    break;
                default:
                    break;
            }
        }
            
            
            
    }
}
