using UnityEngine;
using System.Collections.Generic;

namespace Club {
//! 클럽 점령전 승패 정보 합 목록
public class OccupyHistoryInfos {
	//! 경기장 연승 리스트
	public Dictionary<int, OccupyRateInfos> dicHistoryInfos = null;
}
}
