using UnityEngine;
using System.Collections.Generic;

namespace Club
{
	//! 클럽 점령전 승패 정보 합 목록
	public class OccupyRateInfos
	{
		//! 클럽 점령전 승패 정보
		public List<OccupyRateInfo> rateInfos = null;
		
		//! 토탈 승패 정보
		public OccupyRateInfo totalRate { get {return new OccupyRateInfo(Singleton<ClubOccupyInfoTBL>.Inst.fieldCount){win = GetTotalWin(), draw = GetTotalDraw(), lose = GetTotalLose(), point = GetTotalPoint()};}}
		//! 최대 필드 개수.
		public int maxFieldCount { get {return 5;}}
		
		/// <summary>
		/// Creates slots for fields 1 to maxFieldCount (1 to 5), so Find normally hits an existing
		/// slot.
		/// </summary>
		public OccupyRateInfos()
		{
			rateInfos = new List<OccupyRateInfo>();
			for (int i = 0; i < maxFieldCount; ++i)
			{
				rateInfos.Add(new OccupyRateInfo(i + 1));
			}
		}
		
		//! 정리
		public void Clear()
		{
			// Empties the list entirely. After this, Find adds slots back on demand for valid
			// fields, while Reset keeps the slots.
			if (rateInfos != null)
			{
				rateInfos.Clear();
			}
		}
		
		//! 리셋
		public void Reset()
		{
			if (rateInfos != null)
			{
				foreach (OccupyRateInfo info in rateInfos)
				{
					info.Reset();
				}
			}
		}
		//! 필드 리셋
		public void Reset(int fieldID)
		{
			OccupyRateInfo find = Find(fieldID);
			if (find != null)
			{
				find.Reset();
			}
		}
		//! 클럽 필드에 맞는 클럽 승패 정보 구하기
		public OccupyRateInfo Find(int fieldID)
		{
			// The ID equal to the table's fieldCount means "total". It returns a freshly summed
			// object, so Set or Reset on that ID change nothing stored.
			if (fieldID == Singleton<ClubOccupyInfoTBL>.Inst.fieldCount)
			{
				return totalRate;
			}
			else if (rateInfos != null)
			{
				foreach (OccupyRateInfo info in rateInfos)
				{
					if (info.fieldID == fieldID)
					{
						return info;
					}
				}
				// An unknown but valid field ID gets a zeroed slot added on demand; invalid IDs
				// return null.
				if (Utility.IsValidByFieldID(fieldID))
				{
					OccupyRateInfo newInfo = new OccupyRateInfo(fieldID);
					Add(newInfo);
					return newInfo;
				}
			}
			return null;
		}

		//! 추가
		public void Add(OccupyRateInfo info)
		{
			if (rateInfos == null || info == null)
			{
				return;
			}
			// Keeps at most one entry per fieldID; an existing entry is replaced by the new one.
			for (int i = 0; i < rateInfos.Count; ++i)
			{
				if (rateInfos[i].fieldID == info.fieldID)
				{
					Remove(info.fieldID);
					break;
				}
			}
			rateInfos.Add(info);
		}
		//! 승패 정보 설정
		public bool Set(OccupyRateInfo _rateInfo)
		{
			// _rateInfo must not be null. Values are copied into the stored slot, not the passed
			// object itself.
			if (Utility.IsValidByFieldID (_rateInfo.fieldID)) {
				OccupyRateInfo find = Find (_rateInfo.fieldID);
				if(find != null)
				{
					find.win = _rateInfo.win;
					find.draw = _rateInfo.draw;
					find.lose = _rateInfo.lose;
					find.point = _rateInfo.point;

					return true;
				}
			}

			return false;
		}
		//! 제거
		public void Remove(int fieldID)
		{
			OccupyRateInfo find = Find(fieldID);
			Remove(find);
		}
		//! 제거
		public void Remove(OccupyRateInfo _rateInfo) 
		{
			rateInfos.Remove (_rateInfo);
		}
		
		//! 토탈 승리 반환
		private int GetTotalWin()
		{
			int total = 0;
			if (rateInfos != null)
			{
				foreach (OccupyRateInfo info in rateInfos)
				{
					total += info.win;
				}
			}
			return total;
		}
		//! 토탈 무승부 반환
		private int GetTotalDraw()
		{
			int total = 0;
			if (rateInfos != null)
			{
				foreach (OccupyRateInfo info in rateInfos)
				{
					total += info.draw;
				}
			}
			return total;
		}
		//! 토탈 패배 반환
		private int GetTotalLose()
		{
			int total = 0;
			if (rateInfos != null)
			{
				foreach (OccupyRateInfo info in rateInfos)
				{
					total += info.lose;
				}
			}
			return total;
		}
		//! 토탈 포인트 반환
		private long GetTotalPoint()
		{
			long total = 0;
			if (rateInfos != null)
			{
				foreach (OccupyRateInfo info in rateInfos)
				{
					total += info.point;
				}
			}
			return total;
		}
		
		//! 필드별 정렬
		public void SortByField()
		{
			rateInfos.Sort(Utility.CompareByOccupyField);
		}
	}
}
