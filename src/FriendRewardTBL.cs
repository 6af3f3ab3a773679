using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ~~~~~~~~  소중한사람들 관계 보상   ~~~~~~~~
/// </summary>
public class FriendRewardData
{
	public int UID;					// Index
	public int maxFriendshipPoint;	// 해당 단계의 Max Friendship (마지막 단계가 Max)

	public int minPoint;			// 보상 구간 min
	public int maxPoint;			// 보상 구간 max

	public int rewardID;			// 보상 아이템 ID
	public int rewardAmount;		// 보상 아이템 수량
}

/// <summary>
/// Friendship reward bands, with the largest maxPoint loaded.
/// </summary>
public class FriendRewardTBL : Singleton<FriendRewardTBL>, ITable 
{
	List<FriendRewardData>		lstData				= new List<FriendRewardData>();
	public	int					maxRelationshipPoint { get; private set; }

	public override string ToString()
	{
		return string.Format("FriendRewardTBL({0})", this.lstData.Count);
	}

	public	virtual bool		Initialize()
	{
		string path = "TBL";
		string file = "FriendRewardTBL";
		return this.LoadData(path, file);
	}

	public	virtual void		Destroy()
	{
		this.lstData.Clear();
		this.maxRelationshipPoint = 0;
	}

	virtual protected bool		LoadData(string path, string file)
	{
		TableReader tb = new TableReader();
		if (!tb.Open(path, file, false))
			return false;

		this.lstData.Clear();
		this.maxRelationshipPoint = 0;

		string[] field;
		while (tb.ReadLine(out field))
		{
			FriendRewardData data = new FriendRewardData();

			int n				= 0;
			data.UID			= int.Parse(field[n++]);
			data.maxFriendshipPoint = int.Parse(field[n++]);
			data.minPoint		= int.Parse(field[n++]);
			data.maxPoint		= int.Parse(field[n++]);
			data.rewardID		= int.Parse(field[n++]);
			data.rewardAmount	= int.Parse(field[n++]);

			this.lstData.Add(data);

			// Reset on reload and Destroy, so only the currently loaded table sets the
			// maximum.
			if (this.maxRelationshipPoint <= data.maxPoint)
			{
				this.maxRelationshipPoint = data.maxPoint;
			}
		}

		tb.Close();

		return true;
	}

	/// <summary>
	/// 해당 인덱스의 단일 데이터 리턴
	/// </summary>
	/// <param name="UID"></param>
	/// <returns></returns>
	public FriendRewardData GetData(int UID)
	{
		FriendRewardData findData = null;

		for (int i = 0; i < this.lstData.Count; ++i)
		{
			if (UID == this.lstData[i].UID)
			{
				findData = this.lstData[i];
				break;
			}
		}

		return findData;
	}

	/// <summary>
	/// 리스트 데이터 리턴
	/// </summary>
	/// <returns></returns>
	public List<FriendRewardData> GetDataList()
	{
		List<FriendRewardData> lst = new List<FriendRewardData>();

		for (int i = 0; i < this.lstData.Count; ++i)
			lst.Add(this.lstData[i]);

		return lst;
	}

	/// <summary>
	/// 해당 단계의 MAX FriendshipPoint 리턴
	/// </summary>
	/// <param name="UID"></param>
	/// <returns></returns>
	static public int GetMaxGaugePoint(int UID)
	{
		FriendRewardData _data = FriendRewardTBL.Inst.GetData(UID);
		if (_data != null)
			return _data.maxFriendshipPoint;

		return 0;
	}

	/// <summary>
	/// 소중한 사람들 보상 정보 리턴
	/// </summary>
	/// <param name="relationShipPoint"></param>
	/// <returns></returns>
	static public FriendRewardData GetRewardData(int relationShipPoint)
	{
		List<FriendRewardData> lst = FriendRewardTBL.Inst.GetDataList();

		for (int i = 0; i < lst.Count; ++i)
		{
			if (lst[i].minPoint <= relationShipPoint && relationShipPoint <= lst[i].maxPoint)
			{
				return lst[i];
			}
		}

		return null;
	}

}
