/*
 * Holds survival mode's in-memory state for batting orders, player picks, rankings and win
 * rewards. OrderLineupInfo keeps fixed slot arrays of OrderPlayerInfo, split by whether the player
 * is a pitcher. Swap trades the players of two batter slots, then pushes each slot's index back
 * onto its new player, and its position too when either slot is at PlayerPosition.Max. LineupInfo
 * splits players into two plain lists the same way. VicRewardInfo builds one VicRewardBase per
 * table row of its type, and Apply must run again after recvCount or the win count changes so each
 * row's flags stay current.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Survival
{
	#region Player

	//오더
	public class OrderPlayerInfo
	{
		public int index;
		public PlayerPosition position;
		public PlayerBase player;

		/// 초기화
		public OrderPlayerInfo(int idx, PlayerPosition pos, PlayerBase player)
		{
			index = idx;
			position = pos;
			this.player = player;
		}

		public int playerID
		{
			get { return player.playerID; }
		}

		/// 초기화
		public void Clear()
		{
			index = 0;
			position = PlayerPosition.None;
			player = null;
		}

		/// 정보 동기화
		public void SyncInfo(bool isCandidate)
		{
			// Pitcher slots are left untouched. For a batter, the slot index becomes the batting
			// index, and the slot's position is written to the player only in a candidate swap.
			// The slot then takes back the player's position, so both agree afterwards.
			if (!player.isPitcher)
			{
				player.batterIndex = index;
				if (isCandidate)
					player.batterPosition = position;

				position = player.position;
			}
		}
	}

	//라인업
	public class OrderLineupInfo
	{
		//투수
		public OrderPlayerInfo[] pitchers { get; private set; }
		//타자
		public OrderPlayerInfo[] batters { get; private set; }

		public List<PlayerBase> lstPitcher { get { return GetPitchers(); } }
		public List<PlayerBase> lstBatter { get { return GetBatters(); } }

		//생성자
		public OrderLineupInfo()
		{
			// These sizes set the highest index Add accepts: 0 to 10 for pitchers and 0 to 13 for
			// batters.
			pitchers = new OrderPlayerInfo[11];
			batters = new OrderPlayerInfo[14];
		}

		/// 초기화
		public void Clear()
		{
			for (int i = 0; i < pitchers.Length; ++i)
			{
				if (pitchers[i] != null)
					pitchers[i].Clear();
			}

			for (int i = 0; i < batters.Length; ++i)
			{
				if (batters[i] != null)
					batters[i].Clear();
			}
		}

		/// 인포 추가
		public void Add(int idx, PlayerPosition pos, PlayerBase player)
		{
			if (player.isPitcher)
			{
				// Adding at an index already in use replaces the earlier entry. idx is used both
				// as the array slot and as the stored index.
				pitchers[idx] = new OrderPlayerInfo(idx, pos, player);
			}
			else
			{
				batters[idx] = new OrderPlayerInfo(idx, pos, player);
			}
		}

		//스왑
		public void Swap(int srcIdx, int destIdx)
		{
			// Both slots must already hold entries. Only the players move; each slot keeps its
			// index and position until SyncInfo reconciles them.
			PlayerBase temp = batters[srcIdx].player;
			batters[srcIdx].player = batters[destIdx].player;
			batters[destIdx].player = temp;
			SyncInfo(batters[srcIdx], batters[destIdx]);
		}
		private void SyncInfo(OrderPlayerInfo src, OrderPlayerInfo dest)
		{
			// If either slot sits at PlayerPosition.Max, both players get their new slot's
			// position as batterPosition.
			bool isCandidate = (src.position == PlayerPosition.Max || PlayerPosition.Max == dest.position);
			src.SyncInfo(isCandidate);
			dest.SyncInfo(isCandidate);
		}

		/// 투수 리스트 얻기
		public List<PlayerBase> GetPitchers()
		{
			List<PlayerBase> list = new List<PlayerBase>();

			for (int i = 0; i < pitchers.Length; ++i)
			{
				if (pitchers[i] != null && pitchers[i].player != null)
					list.Add(pitchers[i].player);
			}
			// A new list is built and sorted on every call. The lstPitcher and lstBatter
			// properties also rebuild it on each read, so editing the returned list does not
			// change the slots.
			list.Sort(Manage.Utility.CompareToPitcherIndex);
			return list;
		}

		/// 타자 리스트 얻기
		public List<PlayerBase> GetBatters()
		{
			List<PlayerBase> list = new List<PlayerBase>();

			for (int i = 0; i < batters.Length; ++i)
			{
				if (batters[i] != null && batters[i].player != null)
					list.Add(batters[i].player);
			}
			list.Sort(Manage.Utility.CompareToBatterIndex);
			return list;
		}

		/// 자신의 타자 얻기
		public PlayerBase GetBatter(int UID)
		{
			for (int i = 0; i < batters.Length; ++i)
			{
				// Matches on the player's playerID and returns the first match in slot order.
				if (batters[i] != null && batters[i].player != null && UID == batters[i].playerID)
					return batters[i].player;
			}
			return null;
		}
	}

	//라인업
	public class LineupInfo
	{
		//투수 리스트
		public List<PlayerBase> lstPitcher { get; private set; }
		//타자 리스트
		public List<PlayerBase> lstBatter { get; private set; }

		//생성자
		public LineupInfo()
		{
			lstPitcher = new List<PlayerBase>(11);
			lstBatter = new List<PlayerBase>(14);
		}

		/// 초기화
		public void Clear()
		{
			lstPitcher.Clear();
			lstBatter.Clear();
		}

		//추가 (선수의 선발 여부에 따라 라인업을 나눈다)
		public void Add(PlayerBase player)
		{
			if (player == null)
				return;

			if (player.isPitcher)
				lstPitcher.Add(player);
			else
				lstBatter.Add(player);
		}
	}
	#endregion

	#region 선수 선택 정보 
	public class SelectPlayerInfo
	{
		public int step;

		public SelectPlayerInfo()
		{
			lstPlayer = new List<PlayerBase>();
		}

		public SurvivalStepData stepData
		{
			// The table is looked up by the current step on every read, and position casts that
			// row's position value.
			get { return SurvivalStepTBL.GetData(step); }
		}

		public PlayerPosition position
		{
			get { return (PlayerPosition)stepData.position; }
		}

		/// 선수 리스트
		public List<PlayerBase> lstPlayer { get; private set; }

		/// 선택한 선수 ID
		public int selectPlayerID { get; private set; }
		/// 선수를 선택했는지 여부
		public bool isSelected { get { return 0 < selectPlayerID; } }

		public void Clear()
		{
			lstPlayer.Clear();
			step = 0;
			selectPlayerID = 0;
		}

		/// <summary>
		/// 타자 추가
		/// </summary>
		/// <param name="player">타자</param>
		public void AddPlayer(PlayerBase player)
		{
			lstPlayer.Add(player);
		}

		/// 선수 설정
		public void SetSelectPlayer(int playerID)
		{
			selectPlayerID = playerID;
		}
	}
	#endregion

	#region 랭킹
	public class RankInfo
	{
		public int rank;
		public int winCount;
		public int drawCount;
		public int loseCount;
		public int bestWinCount;
		public RankInfo()
		{
			lstRankerInfo = new List<RankerInfo>();
			lstRewardInfo = new List<RewardItemInfo>();
		}

		public List<RankerInfo> lstRankerInfo { get; private set; }
		public List<RewardItemInfo> lstRewardInfo { get; private set; }

		/// 초기화
		public void Clear()
		{
			// Only the two lists are emptied; rank and the win, draw, lose and best-win counts
			// keep their values.
			lstRankerInfo.Clear();
			lstRewardInfo.Clear();
		}

		/// 랭커 정보 추가
		public void AddRanker(RankerInfo ranker)
		{
			lstRankerInfo.Add(ranker);
		}

		/// 보상 추가
		public void AddRankReward(RewardItemInfo data)
		{
			lstRewardInfo.Add(data);
		}
	}

	public class RankerInfo
	{
		public int rank;
		public int winCount;
		public string teamName;
		public int teamID;

		/// 생성자
		public RankerInfo()
		{
		}

		/// 랭킹 비교
		public static int CompareByRank(RankerInfo left, RankerInfo right)
		{
			// Orders ascending by rank when used with List.Sort.
			if (left.rank > right.rank)
				return 1;
			else if (left.rank < right.rank)
				return -1;

			return 0;
		}
	}
	#endregion

	#region 보상 정보

	//승리 보상 정보 (무료 유료)
	public class VicRewardInfo
	{
		public VicRewardInfo(int type, bool isPurchase, int recvCount, int costType = 0, int costValue = 0)
		{
			this.type = type;
			this.isPurchase = isPurchase;
			this.recvCount = recvCount;
			this.costType = costType;
			this.costValue = costValue;
			lstBase = new List<VicRewardBase>();

			// 보상 리스트 생성
			var lstData = SurvivalRewardTBL.GetData(type);
			// If the table has no rows for this type, lstBase stays empty, Apply does nothing and
			// IsNotRecv returns false.
			if (lstData != null)
			{
				for (int i = 0; i < lstData.Count; ++i)
					lstBase.Add(new VicRewardBase(lstData[i]));
			}
		}

		public int type { get; private set; }
		public bool isPurchase; // 유료 보상 여부
		public int recvCount; // 받은 보상 개수
		public int costType { get; private set; }
		public int costValue { get; private set; }
		public bool isPremium { get { return IsPremium(); } }
		public bool isActivePremium; // 유료 보상 활성화 여부
		public List<VicRewardBase> lstBase { get; private set; }

		// 보상 상태 설정
		public void Apply(int winCount)
		{
			for (int i = 0; i < lstBase.Count; ++i)
				lstBase[i].SetRewardBase(recvCount, winCount);
		}

		// 받지 않은 보상버튼 확인
		public bool IsNotRecv()
		{
			for (int i = 0; i < lstBase.Count; ++i)
			{
				// Uses the isGet flags set by the most recent Apply.
				if (lstBase[i].isValid && lstBase[i].isGet)
					return true;
			}
			return false;
		}

		// 유료 보상 버튼 처리
		public void IsActivePremium(int bestWinCount)
		{
			// Premium is active only when it has not been purchased and bestWinCount is above
			// zero. For example, not purchased with a best of 3 gives true, while purchased gives
			// false whatever the count.
			if (isPurchase == true)
				isActivePremium = false;
			else if (bestWinCount > 0)
				isActivePremium = true;
			else
				isActivePremium = false;
		}
		private bool IsPremium()
		{
			// NOTE 무료 보상 타입 데이터 BasicReward_Type로 구분
			int standardType = SurvivalDefineTBL.GetData(SurvivalDefineData.BasicReward_Type);

			// A type equal to BasicReward_Type counts as basic; only larger types are premium.
			if (type > standardType)
				return true;
			return false;
		}
	}

	//승리 보상 베이스
	public class VicRewardBase
	{
		public VicRewardBase(SurvivalRewardData data)
		{
			this.data = data;
		}

		public SurvivalRewardData data { get; private set; }
		public bool isValid { get { return data.isValid; } }
		public int winIndex { get { return data.winCount; } }

		public bool isRecieved { get; private set; } // 수령 완료
		public bool isGet { get; private set; } // 보상 수령 가능

		//보상 수령 정보 설정
		public void SetRewardBase(int recvCount, int winCount)
		{
			// For example, a row needing 5 wins with recvCount 3 and winCount 6 is not received
			// but claimable. With recvCount 5 it is received and not claimable, and with winCount
			// 4 it is neither.
			isRecieved = (data.winCount <= recvCount);
			isGet = !isRecieved && (data.winCount <= winCount);
		}
	}

	//보상 아이템 정보
	public class RewardItemInfo
	{
		/// <summary> 아이템 id </summary>
		public int itemID;

		/// <summary> 아이템 수량 </summary>
		public int itemCount;

		/// <summary> 아이템 데이터 </summary>
		public ItemTBLData itemData { get { return Manage.Utility.GetItemData(itemID); } }

		/// <summary> 보상이 유효한지 여부 </summary>
		public bool isValid { get { return (itemID > 0 && itemCount > 0); } }
	}
	#endregion
}
