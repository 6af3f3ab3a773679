/*
 * Holds ranking data for versus mode: per-user rank entries gathered into paged lists or into a
 * ranker list with no repeated users, per-team win records that are sorted and then given shared
 * places, and the season result and reward data. UserRankInfo.CompareByRanking and
 * TeamRankInfo.Compare are stored as static Comparison delegates, which RankerListInfo.Sort and
 * TeamRankList.ApplyTeamRanking use. RewardInfo merges item rewards from goal results and from
 * typed reward entries into one list, summing counts per item ID.
 */
using System.Collections.Generic;

namespace Versus
{
	/// <summary>
	/// 랭커리스트 개인 랭킹 정보
	/// </summary>
	public class UserRankInfo
	{
		public int ranking;
		public int rankPoint;
		public int prevRanking;

		public int userIndex;
		public int userDevision;
		public int userTeamNo;
		public int userNational;
		public string userTeamName;

		public UserRankInfo()
		{
		}

		/// <summary>
		/// Sorts in ascending order of ranking, so rank 1 comes first. Entries with the same
		/// ranking compare equal, and List.Sort does not keep their earlier relative order. Neither
		/// argument may be null.
		/// </summary>
		public static int CompareByRanking(UserRankInfo left, UserRankInfo right)
		{
			if(left.ranking < right.ranking)
			{
				return -1;
			}
			else if(left.ranking > right.ranking)
			{
				return 1;
			}
			// Equals
			return 0;
		}
	}

	public class UserRankList
	{
		public UserRankList()
		{
			// Without arguments, the list defaults to Action mode, the RankPoint rank type and
			// page 0, and starts empty.
			modeType		= eModeType.Action;
			rankType		= eRankType.RankPoint;
			pageNumber		= 0;
			userRankList	= new List<UserRankInfo>();
		}

		/// <summary>
		/// capacity only sets the list's starting size; it does not limit how many entries
		/// AddUserRankInfo can add.
		/// </summary>
		public UserRankList(eModeType mType, eRankType rType, int pageNo, int capacity = 20)
		{
			modeType		= mType;
			rankType		= rType;
			pageNumber		= pageNo;
			userRankList	= new List<UserRankInfo>(capacity);
		}

		// 멤버변수 
		// 모드타입
		public eModeType modeType
		{
			get; private set;
		}
		// 조회타입
		public eRankType rankType
		{
			get; private set;
		}
		// 페이지 번호
		public int pageNumber
		{
			get; private set;
		}
		// 랭킹정보
		public List<UserRankInfo> userRankList
		{
			get; private set;
		}

		// Method
		// 랭킹 정보 추가
		public void AddUserRankInfo(UserRankInfo rankInfo)
		{
			// Appends without a null or duplicate check, unlike RankerListInfo.Add; entries stay
			// in the order they were added.
			userRankList.Add(rankInfo);
		}
	}//end of class 

	// 나와 내티어 랭커리스트 정보
	public class RankerListInfo
	{
		// 비교 함수
		private static System.Comparison<UserRankInfo> s_compareByRanking = UserRankInfo.CompareByRanking;

		public RankerListInfo()
		{
			userRankList = new List<UserRankInfo>();
		}

		// 랭킹정보 리스트 객체
		public List<UserRankInfo> userRankList
		{
			get; private set;
		}

		// 추가
		public void Add(UserRankInfo rankerInfo)
		{
			if(null == userRankList)
			{
				userRankList = new List<UserRankInfo>();
			}

			// Entries are keyed by userIndex: a later entry with a userIndex already in the list
			// is dropped and the first one is kept, even if their rankings differ.
			if(!IsEquals(rankerInfo))
			{
				userRankList.Add(rankerInfo);
			}
		}

		// 포함 여부 체크
		public bool IsEquals(UserRankInfo rankerInfo)
		{
			// rankerInfo must not be null, because its userIndex is read directly.
			return	IsEquals(rankerInfo.userIndex);
		}

		/// <summary>
		/// Scans the list in order and returns false on an empty list, so each Add costs O(n) and
		/// filling n entries costs O(n²).
		/// </summary>
		public bool IsEquals(int userKey)
		{
			if(null != userRankList && 0 < userRankList.Count)
			{
				foreach(UserRankInfo o in userRankList)
				{
					if(o.userIndex == userKey)
					{
						return true;
					}
				}
			}

			return false;
		}

		// 리셋
		public void Clear()
		{
			if(null == userRankList)
			{
				userRankList = new List<UserRankInfo>();
			}

			// Empties the existing list in place, so any reference to it that a caller got earlier
			// through userRankList is emptied too.
			userRankList.Clear();
		}

		public void Sort()
		{
			if(null != userRankList && 0 < userRankList.Count)
			{
				userRankList.Sort(s_compareByRanking);
			}
		}
	}//end of callss

	public class TeamRankInfo
	{
		public int teamNo;
		public int winCount;
		public float winRate;
		public int ranking;

		public TeamRankInfo()
		{
		}

		/// <summary>
		/// Sorts in descending order: the higher winRate comes first, and for an equal winRate the
		/// higher winCount comes first. Example: (0.6, 10 wins), (0.6, 12 wins), (0.8, 5 wins) sort
		/// as 0.8/5, 0.6/12, 0.6/10.
		/// </summary>
		public static int Compare(TeamRankInfo left, TeamRankInfo right)
		{
			if(left.winRate < right.winRate)
			{
				return 1;
			}
			else if(left.winRate > right.winRate)
			{
				return -1;
			}
			else 
			{
				if(left.winCount < right.winCount)
				{
					return 1;
				}
				else if(left.winCount > right.winCount)
				{
					return -1;
				}
			}
			return 0;
		}
	}

	public class TeamRankList
	{
		private static System.Comparison<TeamRankInfo> s_compareByRankings = TeamRankInfo.Compare;

		public TeamRankList(eModeType mType, int capacity = 10)
		{
			modeType = mType;
			teamRankList = new List<TeamRankInfo>(capacity);
		}

		public eModeType modeType
		{
			get; private set;
		}

		public List<TeamRankInfo> teamRankList
		{
			get; private set;
		}
		
		public void AddTeamRankInfo(TeamRankInfo rankInfo)
		{
			teamRankList.Add(rankInfo);
		}

		public bool ApplyTeamRanking()
		{
			// Returns false and changes nothing when the list is empty.
			if(0 >= teamRankList.Count)
			{
				return false;
			}
			
			// The sort has to come first, because the loop below gives places in list order.
			teamRankList.Sort(s_compareByRankings);

			// (처음 순위, Win Rate리스트)
			int tempRanking = 0;
			int tempNowRanking = 0;
			// default(처음 동순위의 win rate)
			float tempWinRate = -1f;
			foreach(TeamRankInfo o in teamRankList)
			{
				tempRanking++;
				// tempRanking is the 1-based position, and tempNowRanking is the place shared by a
				// run of equal winRate values. Example: winRates 0.8, 0.6, 0.6, 0.5 get rankings
				// 1, 2, 2, 4. Ties are checked on winRate only, so equal rates with different
				// winCount still share a place. The starting value of -1f makes the first entry
				// open a new place.
				if(tempWinRate != o.winRate)
				{
					// 이전에 저장된 WinRate로 동순위가 돌면서 순위를 보여주기 위한 순위 임시저장
					tempNowRanking = tempRanking;
					// 이전에 저장된 WinRate와 동순위가 돌면서 순위를 보여주기 위해 WinRate임시저장
					tempWinRate = o.winRate;
				}

				o.ranking = tempNowRanking;
			}
			return true;
		}
	}



	/// <summary>
	/// 대결 결과 정보
	/// </summary>
	public class ResultInfo
	{
		public int seasonNo;
		public int playCount;
		public int rankPoint;
		public int rank_Point;
		public int rank_Successive;
		public int rank_AVG;
		public int rank_HomeRun;
		public int rank_ERA;
		public int rank_StrikeOut;
		public int rank_Team;
	}

	/// <summary>
	/// 보상정보
	/// </summary>
	public class RewardInfo
	{
		public enum Type
		{
			PlayCount,				// 클래스 보상
			PointRank,				// 리그점수 랭킹보상
			SuccessiveRank,			// 연승 랭킹보상
			HomeRunRank,			// 홈런 랭킹보상
			StrikeOutRank,			// 삼진 랭킹보상
		}

		public class RewardItemEx
		{
			public ItemUnit item;

			public RewardItemEx(Type rType, int iID, int iCount)
			{
				item = new ItemUnit(iID, iCount);
				type = rType;
			}

			public Type type
			{
				get; private set;
			}

			public bool isValid
			{
				get{return item.isValid;}
			}
		}


		/// <summary>
		/// 목표 달성 보상
		/// </summary>
		public List<GoalResult> goldResults = new List<GoalResult>();		// 골드 보상

		/// <summary>
		/// 보상 타입별 아이템 보상
		/// </summary>
		public List<RewardItemEx> rewardItems = new List<RewardItemEx>();

		/// <summary>
		/// Maps each of the five reward types to a rank kind; any other value falls through to
		/// eRankKind.Max.
		/// </summary>
		public static eRankKind GetRankKind(Type type)
		{
			switch(type)
			{
			case Type.PlayCount:	return eRankKind.UserClass;
			case Type.PointRank:	return eRankKind.UserRank;
			case Type.SuccessiveRank:return eRankKind.MaxSuccessive;
			case Type.HomeRunRank:	return eRankKind.HomeRun;
			case Type.StrikeOutRank:return eRankKind.StrikeOut;
			}
			return eRankKind.Max;
		}

		public List<ItemUnit> GetRewadItems(Type type)
		{
			// Returns only non-null entries of the requested type whose item is valid; 5 is only
			// the starting capacity.
			List<ItemUnit> list = new List<ItemUnit>(5);

			foreach(RewardItemEx o in rewardItems)
			{
				if(null != o && o.isValid && o.type == type)
				{
					list.Add(o.item);
				}
			}

			return list;
		}

		public List<ItemUnit> GetTotalRewardItem()
		{
			// Goal rewards are merged first and typed rewards second, with invalid or null entries
			// skipped.
			List<ItemUnit> rewards = new List<ItemUnit>(8);
			foreach( GoalResult o in goldResults )
			{
				if(null != o && o.rewardItem.isValid)
				{
					AddRewardItem(o.rewardItem, ref rewards);
				}
			}

			foreach( RewardItemEx o in rewardItems )
			{
				if(null != o && o.isValid)
				{
					AddRewardItem(o.item, ref rewards);
				}
			}

			return rewards;
		}

		/// <summary>
		/// The first reward with a given itemID is added as it is; each later one with that itemID
		/// adds its itemCount to that entry through AddCount. Example: (7,2), (9,1), (7,3) give
		/// (7,5), (9,1).
		/// </summary>
		private void AddRewardItem(ItemUnit reward, ref List<ItemUnit> rewards)
		{
			for(int i=0; i<rewards.Count; i++)
			{
				if(rewards[i].itemID == reward.itemID)
				{
					rewards[i].AddCount(reward.itemCount);
					return;
				}
			}
			rewards.Add(reward);	// 리스트에 없는 보상
		}

		public class GoalResult
		{
			public int goalID;			// 목표Key
			public int userValue;		// 목표를 달성한 유저의 값
			public bool isSuccess;		// 목표 달성 여부
			public ItemUnit rewardItem;

			public GoalInfo goalInfo
			{
				// Builds a new GoalInfo from the three fields on every get.
				get{return new GoalInfo(goalID, userValue, isSuccess);}
			}
		}
	}
}
