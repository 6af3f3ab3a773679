/*
 * Tracks substitutions and position swaps made in the lineup-change screen before they are applied
 * to the match. Start snapshots either the four offensive slots or the nine defensive slots as
 * PlayerChangeData, plus the substitute lists. Change then swaps player references between those
 * copies: a position swap when both IDs are starters, a substitution when the incoming ID is a
 * substitute. ChangeComplete compares the edited slots with the live team and emits in/out ID
 * pairs, then calls Clear, so Start must run again before the next edit. isOffense, set by Start,
 * decides which branch every later call takes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// An in/out player ID pair produced by ChangeComplete.
    /// </summary>
    public class ChangeData
    {
        public ChangeData( int inID, int outID )
        {
            inPlayerID = inID;
            outPlayerID = outID;
        }

        public int inPlayerID
        {
            get;
            private set;
        }

        public int outPlayerID
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// An editable snapshot of one lineup slot: the player now assigned to it and a copy of the
    /// lineup fields.
    /// </summary>
    public class PlayerChangeData
    {
        public Player player;
        public LineupData lineupData;
        public bool isChanged;
        
		/// <summary>
		/// PlayerBase가 아닌 Player로 기준 잡은 까닭은 포지션 변경은 보안이 필요하지 않기 때문이다.
		/// </summary>
		public PlayerChangeData(Player player)
        {
			// A null player leaves both player and lineupData null, so playerID reads 0 and
			// position reads None.
			if (player == null) { return; }

			// 선수 변경 테이블 초기화
			// PlayerBase의 포지션 정보가 아닌 Player의 포지션 정보
			lineupData = new LineupData();
			Set(player);
		}
        
        public int      playerID	{ get { return (player != null) ? player.playerID : 0; } }
		/// <summary>
		/// Reports the pitcher position when one is set, and the batting position otherwise.
		/// </summary>
		public PlayerPosition position		{ get { return (lineupData == null) ? PlayerPosition.None : (lineupData.IsPitcherPosition() == true ) ? lineupData.pitcher_pos : lineupData.batter_pos; } }

        public void Set( Player player )
        {
			if (player == null) { return; }

			this.player = player;
			// Copies into the existing lineupData. After Clear, lineupData is null and CopyTo
			// would throw.
			player.lineupData.CopyTo(ref lineupData);
		}

		public void Clear()
		{
			player      = null;
			lineupData  = null;
		}

        private static void Swap<T>(ref T lhs, ref T rhs )
        {
            T temp = lhs;
            lhs = rhs;
            rhs = temp;
        }

        /// <summary>
        /// The parameters are passed by value, so only the method's own copies of the references
        /// are exchanged. The caller's fields keep their objects.
        /// </summary>
        private static void Swap<T>(T lhs, T rhs) where T : class
        {
            T temp = lhs;
            lhs = rhs;
            rhs = temp;
        }

        /// <summary>
        /// Data와 라인업 정보의 일치 여부
        /// </summary>
        public static bool IsChanged( PlayerChangeData data, LineupData lineupData )
        {
            //  라인업에 존재하는 PlayerID를 확인한다. (PlayerData는 스왑을 이미 했기 때문에, 스왑이 필요없다)
            if (data.lineupData.playerID != lineupData.playerID
                || data.lineupData.batter_idx != lineupData.batter_idx || data.lineupData.batter_pos != lineupData.batter_pos
                || data.lineupData.pitcher_idx != lineupData.pitcher_idx || data.lineupData.pitcher_pos != lineupData.pitcher_pos)
            {
                return true;
            }

            // The player reference is checked separately because swaps move players between
            // snapshots, while lineupData stays as it was copied.
            if( data.player.playerID != lineupData.playerID )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 선수의 위치 변경용
        /// </summary>
        public static void PositionChange( PlayerChangeData inData,  PlayerChangeData outData )
        {
            if( inData == null || outData == null )
            {
                return;
            }

		//	플레이어와 라인업의 Idx 스왑
			Swap(ref inData.player, ref outData.player);
			// This resolves to the by-value overload, so the lineup objects stay with their slots.
			// The following batter_idx swap carries each player's batting order along.
			Swap(inData.lineupData, outData.lineupData);

		//	보정
        	Swap(ref inData.lineupData.batter_idx, ref outData.lineupData.batter_idx );
        }

        /// <summary>
        /// 선수의 교체용
        /// </summary>
        public static void PlayerChange( PlayerChangeData inData, PlayerChangeData outData )
        {
            if( inData == null || outData == null )
            {
                return;
            }

            // As in PositionChange, the lineup objects stay in their slots. The incoming player
            // therefore takes over the outgoing player's batting and pitching slot.
            Swap( ref inData.player, ref outData.player );
            Swap( inData.lineupData, outData.lineupData );
        }
    }

    /// <summary>
	/// 게임에서 선수교체 판정을 담당
    /// </summary>
    public class MatchChangeManager
    {
		/// <summary>
		/// 게임 참여 중인 선수들
		/// </summary>
        public PlayerChangeData[] mainPlayers = null;

        /// <summary>
        /// A separate list from the out parameter of the same name in ChangeComplete.
        /// </summary>
        public List<ChangeData> changeDatas = new List<ChangeData>();

		/// <summary>
		/// 수비 팀의 투수 교체선수들
		/// </summary>
        public List<PlayerChangeData> subDefenders = new List<PlayerChangeData>();

		/// <summary>
		/// 수비 팀의 타자 교체 선수들
		/// </summary>
		public List<PlayerChangeData> subOffenders = new List<PlayerChangeData>();

		/// <summary>
		/// 교체 진행 중인 선수 ID
		/// </summary>
        public List<int> changeIDs = new List<int>();

        /// <summary>
        /// True between Start and Clear. IsChanged reports false while it is unset.
        /// </summary>
        public bool isStart { get; private set; }

        private GameManager gameMgr { get { return Instance.gameMgr; } }
        private PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
        private Team offenseTeam { get { return gameMgr.attackTeam; } }
        private Team defenseTeam { get { return gameMgr.defenseTeam; } }

		/// <summary>
		/// Set by Start, and read by Reset, ChangeComplete, IsChanged and PositionChange.
		/// </summary>
		private bool isOffense { get; set; }

		#region 현재 교체 정보 제어

		/// <summary>
		/// 교체창 상태 - Start
		/// </summary>
		public void Start(bool isOffense)
		{
			this.isOffense = isOffense;

			// Offense mode snapshots BaseType values 0 to 3. Empty bases produce entries with no
			// player.
			if (isOffense) {
				this.mainPlayers = new PlayerChangeData[4];
				for (int i = 0; i < this.mainPlayers.Length; i++) {
					this.mainPlayers[i] = new PlayerChangeData(GetOffender((BaseType)i));
				}

				// Start appends to the substitute lists without emptying them, so Clear (which
				// ChangeComplete calls) must run before the next Start.
				List<Player> subOffenders = offenseTeam.GetChangeableSubBatters();
				if (subOffenders != null) {
					for (int i = 0; i < subOffenders.Count; i++) {
						this.subOffenders.Add(new PlayerChangeData(subOffenders[i]));
					}
				}
			} else {
				// Defense mode covers PlayerPosition values 1 to 9. Slot 0 is the one
				// ChangeComplete compares with PlayerPosition.P.
				this.mainPlayers = new PlayerChangeData[9];
				for (int i = 0; i < this.mainPlayers.Length; i++) {
					this.mainPlayers[i] = new PlayerChangeData(GetDefender((PlayerPosition)(i + 1)));
				}

				List<Player> subOffenders = defenseTeam.GetChangeableSubBatters();
				if (subOffenders != null) {
					for (int i = 0; i < subOffenders.Count; i++) {
						this.subOffenders.Add(new PlayerChangeData(subOffenders[i]));
					}
				}

				List<Player> subDefenders = defenseTeam.GetChangeableSubPitchers();
				if (subDefenders != null) {
					for (int i = 0; i < subDefenders.Count; i++) {
						this.subDefenders.Add(new PlayerChangeData(subDefenders[i]));
					}
				}
			}
			isStart = true;
			changeIDs.Clear();
		}

		/// <summary>
		/// 교체창 상태 - Reset
		/// </summary>
		public void Reset()
		{
			// Rebuilds the substitute lists from the team and re-copies each existing main slot.
			// mainPlayers must already exist from Start.
			subOffenders.Clear();
			subDefenders.Clear();
			changeIDs.Clear();
			if (isOffense) {
				for (int i = 0; i < this.mainPlayers.Length; i++) {
					this.mainPlayers[i].Set(GetOffender((BaseType)i));
				}

				List<Player> subOffenders = offenseTeam.GetChangeableSubBatters();
				if (subOffenders != null) {
					for (int i = 0; i < subOffenders.Count; i++) {
						this.subOffenders.Add(new PlayerChangeData(subOffenders[i]));
					}
				}
			} else {
				for (int i = 0; i < this.mainPlayers.Length; i++) {
					this.mainPlayers[i].Set(GetDefender((PlayerPosition)(i + 1)));
				}

				List<Player> subOffenders = defenseTeam.GetChangeableSubBatters();
				if (subOffenders != null) {
					for (int i = 0; i < subOffenders.Count; i++) {
						this.subOffenders.Add(new PlayerChangeData(subOffenders[i]));
					}
				}

				List<Player> subDefenders = defenseTeam.GetChangeableSubPitchers();
				if (subDefenders != null) {
					for (int i = 0; i < subDefenders.Count; i++) {
						this.subDefenders.Add(new PlayerChangeData(subDefenders[i]));
					}
				}
			}
		}

		/// <summary>
		/// 교체창 상태 - Clear
		/// </summary>
		public void Clear()
		{
			// The mainPlayers entries are emptied, then dropped, so FindPlayer and Change need a
			// new Start.
			if (mainPlayers != null) {
				for (int i = 0; i < mainPlayers.Length; i++) {
					this.mainPlayers[i].Clear();
					this.mainPlayers[i] = null;
				}
				this.mainPlayers = null;
			}
			subDefenders.Clear();
			subOffenders.Clear();
			changeIDs.Clear();
			isStart = false;
		}

		/// <summary>
		/// 총 기능 Clear
		/// </summary>
		public void Destroy()
		{
			// The lists are nulled, so a later Start or Clear would throw.
			Clear();
			subDefenders = null;
			subOffenders = null;
			changeIDs = null;
		}

		#endregion

		#region 선수 교체 목록 갱신

		/// <summary>
		/// 선수의 위치 변경
		/// </summary>
		public bool Change(int inID, int outID)
        {
            // outID has to be a starter. A starter inID means a position swap, and any other inID
            // is looked up among the substitutes.
            PlayerChangeData inData = FindPlayer(inID); // 수비수비 밑 타격타자 선수
            PlayerChangeData outData = FindPlayer(outID); //타격타자 투수 선수

            if (outData == null)
            {
                return false;
            }

            if (inData != null)
            {
                return PositionChange(inData, outData);
            }

            inData = FindSubPlayer(inID);
            if (inData == null)
            {
                return false;
            }

            return PlayerChange(inData, outData);
        }

        /// <summary>
        /// 변경 완료
        /// </summary>
        public bool ChangeComplete( out List<ChangeData> changeDatas )
        {
            changeDatas = new List<ChangeData>();
			int[] preDatas = null;
            //우선 공격수비들의 Index를 체크
            if(isOffense == true)
            {
                preDatas = new int[4];
                // The offensive path pairs the live player and the edited player slot by slot.
                // Each mismatch becomes a pair of (new ID, old ID).
                for (int i = 0; i < mainPlayers.Length; ++i)
                {
                    Player player = GetOffender((BaseType)i);
                    if(player != null)
                    {
                        preDatas[i] = player.playerID;
                    }
                }

                for (int i = 0; i < mainPlayers.Length; ++i)
                {
                    int playerID = preDatas[i];
                    Player player = this.mainPlayers[i].player;
                    if( player != null && playerID != player.playerID )
                    {
                        changeDatas.Add(new ChangeData(player.playerID, playerID));
                    }
                }
            }
            else
            {
                // The edited IDs: nine main slots, then the substitutes in snapshot order.
                int[] curDatas = new int[this.mainPlayers.Length + this.subOffenders.Count];
                for (int i = 0; i < curDatas.Length; ++i)
                {
                    if (i < mainPlayers.Length)
                    {
                        curDatas[i] = this.mainPlayers[i].playerID;
                    }
                    else
                    {
                        int index = i - this.mainPlayers.Length;
                        if (this.subOffenders != null && index < this.subOffenders.Count && this.subOffenders[index] != null)
                        {
                            curDatas[i] = this.subOffenders[index].playerID;
                        }
                    }
                }

                List<Player> subOffenders = defenseTeam.GetChangeableSubBatters();

                // The live IDs for the same layout. Substitutes are fetched fresh from the team,
                // and the array is sized by the snapshot count.
                preDatas = new int[this.mainPlayers.Length + this.subOffenders.Count];
                for (int i = 0; i < preDatas.Length; ++i)
                {
                    if (i < mainPlayers.Length)
                    {
						// 투수ID 얻는 부분
                        Player player = GetDefender((PlayerPosition)(i + 1)); // 얘는 투수까지 해당하도록 되어 있음.
                        if(player != null)
                        {
                            preDatas[i] = player.playerID;
                        }
                    }
                    else
                    {
                        int index = i - this.mainPlayers.Length;
                        if (subOffenders != null && index < subOffenders.Count && subOffenders[index] != null)
                        {
                            preDatas[i] = subOffenders[index].playerID;
                        }
                    }
                }

                // Starts at 1 because slot 0 is handled separately below. Example: live [P, A, B]
                // and edited [P, B, A]. At i = 1, FindChangedPlayers finds A in edited slot 2,
                // records (B in, A out) and swaps the live copy to [P, B, A], so i = 2 then
                // matches.
                for (int i = 1; i < preDatas.Length; ++i)
                {
                    if(curDatas[i] == preDatas[i])
                    {
                        continue;
                    }

                    FindChangedPlayers( ref changeDatas, curDatas, preDatas, i, curDatas[i] );
                }

				//	선발 투수 마지막 처리
	            Player beforePlayer = GetDefender(PlayerPosition.P);
	            // The slot-0 change is inserted at the front, so it comes before every other pair.
	            Player curPlayer = this.mainPlayers[0].player;
	            if (beforePlayer != null && curPlayer != null && beforePlayer.playerID != curPlayer.playerID)
				{
		            changeDatas.Insert(0, new ChangeData(curPlayer.playerID, beforePlayer.playerID));
	            }
            }

            // The edit state is discarded whether or not anything changed. The result is true only
            // when at least one pair was produced.
            Clear(); 
            return (0 < changeDatas.Count) ? true : false; 
        }

        private int FindChangedPlayers(ref List<ChangeData> lstRes, int[] curDatas, int[] orgDatas, int index, int curPlayerID )
        {
            if( curDatas == null || orgDatas == null)
            {
                return -1;
            }

            // Looks for the edited slot that now holds the live player from index. When that slot
            // held someone other than curPlayerID, it recurses from there to follow the chain of
            // moves. Each step inserts a pair at the front and swaps orgDatas so that it converges
            // toward curDatas. It returns -1 when no edited slot holds that player.
            for (int i = 0; i < orgDatas.Length; ++i )
            {
                if( curDatas[i] != orgDatas[index])
                {
                    continue;
                }

                if( orgDatas[i] != curPlayerID )
                {
                    int ret = FindChangedPlayers(ref lstRes, curDatas, orgDatas, i, curPlayerID);
                    if( ret < 0 )
                    {
                        return -1;
                    }
                    if (lstRes != null)
                    {
                        lstRes.Insert(0, new ChangeData(orgDatas[ret], orgDatas[index]));
                    }
                    LineupData.Swap( ref orgDatas[i], ref orgDatas[index] );
                    return i;
                }
                else
                {
                    if (lstRes != null)
                    {
                        lstRes.Insert(0, new ChangeData(orgDatas[i], orgDatas[index])); 
                    }
                    LineupData.Swap( ref orgDatas[i], ref orgDatas[index] );
                    return i;
                }
            }

            return -1;
        }

		/// <summary>
		/// Reports whether the ID is currently marked as part of a substitution.
		/// </summary>
		public bool IsChangedPlayer(int playerID)
		{
			return this.changeIDs.Contains(playerID);
		}

        public bool IsChanged()
        {
            // Before Start there is nothing to compare, so the result is false.
            if (!isStart) { return false; }

            if( isOffense )
            {
				for (int i = 0; i < mainPlayers.Length; i++) {
					Player player = GetOffender((BaseType)i);
					if (player != null && PlayerChangeData.IsChanged(mainPlayers[i], player.lineupData)) { return true; }
				}
			}
			else
			{
				for (int i = 0; i < mainPlayers.Length; i++) {
					Player player = GetDefender((PlayerPosition)(i + 1));
					if (player != null && PlayerChangeData.IsChanged(mainPlayers[i], player.lineupData)) { return true; }
				}
			}
			return false;
		}

        private bool PositionChange( PlayerChangeData inData, PlayerChangeData outData )
        {
            if( isOffense )
            {
                return false;
            }

            if( mainPlayers == null )
            {
                return false;
            }

			// Refused in offense mode, and also when the outgoing player holds a pitcher position.
			if (outData.lineupData.pitcher_pos != PlayerPosition.None) { return false; }

			PlayerChangeData.PositionChange( inData, outData );
            return true;
        }

        private bool PlayerChange( PlayerChangeData inData, PlayerChangeData outData )
        {
            if( mainPlayers == null )
            {
                return false;
            }

            // 이게 적용 후 데이터
            if( IsChangedPlayer( outData.playerID ) )
            {
                this.changeIDs.Remove( outData.playerID );
            }
            else
            {
                this.changeIDs.Add( outData.playerID );
            }

            // In 데이터는 항상 연산됨
            this.changeIDs.Add( inData.playerID );

            PlayerChangeData.PlayerChange(inData, outData);
            return true;
        }


        private Player GetOffender( BaseType type )
        {
			switch( type )
			{
				// Runners come from the player manager, and the batter comes from the attacking
				// team. Any other value gives null.
				case BaseType.Base_1:   return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
				case BaseType.Base_2:   return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
				case BaseType.Base_3:   return playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);
				case BaseType.Base_H:   return offenseTeam.curBatter;
			}
			return null;
        }

		/// <summary>
		/// 투수는 PlayerBase.pitcherPosition, 타자는 PlayerBase.batterPosition 을 PlayerPosition 으로 캐스팅
		/// </summary>
        private Player GetDefender( PlayerPosition pos )
		{
            // Indexes the defending team's defender lookup by position.
            return defenseTeam.defender[pos];
        }

        private PlayerChangeData FindPlayer( int playerID )
        {
            // Returns the first main slot whose current player has the ID. It needs mainPlayers
            // from Start.
            for (int i = 0; i < this.mainPlayers.Length; ++i)
            {
                if (this.mainPlayers[i].playerID == playerID)
                    return this.mainPlayers[i];
            }
            return null;
        }

        private PlayerChangeData FindSubPlayer( int playerID )
        {
            // Walks both substitute lists in one pass up to the longer count. At each index the
            // pitcher list is checked before the batter list, and the first match wins.
            int range = Mathf.Max(this.subDefenders.Count, this.subOffenders.Count);
            for (int i = 0; i < range; ++i )
            {
                if( i < this.subDefenders.Count && this.subDefenders[i].playerID == playerID )
                {
                    return this.subDefenders[i];
                }

                if( i < this.subOffenders.Count && this.subOffenders[i].playerID == playerID )
                {
                    return this.subOffenders[i];
                }
            }
            return null;
        }
		#endregion
	}
}
