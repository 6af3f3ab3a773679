using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ~~~~~~~~  소중한 사람들 - 등급정보 Data   ~~~~~~~~
/// </summary>
public class FriendRelationshipData
{
	public int	UID;					// Index
	public int	stringID;
	public int	relationshipPoint;		// 관계 Point
	public int	RewardValue;
	public int	minAchieveDay;			// 최소 관계 유지 일수
	public int	maxAchieveDay;			// 최대 관계 유지 일수
	public int	dropStep;
	public int	dropDay;				// 자동으로 친구 추방되는 날짜 (이 날짜이상 플레이 안 하면 추방)

	// 날짜 관련
	public string friendIcon;			// 아이콘 ( 날짜에 따른 != relationshipPoint에 따른)
	public int	colorID;				// 해당 날짜의 글자 출력 컬러
}

/// <summary>
/// Relationship grades in file order, plus the smallest dropStep seen.
/// </summary>
public class FriendRelationshipTBL : Singleton<FriendRelationshipTBL>, ITable
{
	List<FriendRelationshipData>	lstData					= new List<FriendRelationshipData>();

	/// <summary>
	/// Starts at 1, so the result is min(1, smallest dropStep); a table whose steps are all above 1
	/// still reports 1.
	/// </summary>
	int								minRelationshipLevel	= 1;

	public	override string ToString()
	{
		return string.Format("FriendRelationshipTBL({0})", this.lstData.Count);
	}

	public	virtual bool		Initialize()
	{
		string path = "TBL";
		string file = "FriendRelationshipTBL";
		return this.LoadData(path, file);
	}

	public	virtual void		Destroy()
	{
		this.lstData.Clear();
	}

	virtual protected bool		LoadData(string path, string file)
	{
		TableReader tb = new TableReader();
		if (!tb.Open(path, file, false))
			return false;

		this.lstData.Clear();

		string[] field;
		while (tb.ReadLine(out field))
		{
			FriendRelationshipData data = new FriendRelationshipData();
			int n						= 0;

			data.UID					= int.Parse(		field[n++] );
			data.stringID				= int.Parse(		field[n++] );
			data.relationshipPoint		= int.Parse(		field[n++] );
			data.RewardValue			= int.Parse(		field[n++] );
			data.minAchieveDay			= int.Parse(		field[n++] );
			data.maxAchieveDay			= int.Parse(		field[n++] );
			data.dropStep				= int.Parse(		field[n++] );
			data.dropDay				= int.Parse(		field[n++] );
			data.friendIcon				= field[n++];
			data.colorID				= int.Parse(		field[n++] );

			this.lstData.Add(data);

			// 최소단계 셋팅
			this.minRelationshipLevel	= data.dropStep <= this.minRelationshipLevel ? data.dropStep : this.minRelationshipLevel;
		}

		tb.Close();

		return true;
	}

	/// <summary>
	/// 단일 데이터 리턴
	/// </summary>
	/// <param name="UID"></param>
	/// <returns></returns>
	public FriendRelationshipData GetData(int UID)
	{
		FriendRelationshipData findData = null;

		for (int i = 0; i < this.lstData.Count; ++i)
		{
			if (this.lstData[i].UID == UID)
			{
				findData = this.lstData[i];
				break;
			}
		}

		return findData;
	}

	/// <summary>
	/// 리스트 리턴
	/// </summary>
	/// <returns></returns>
	public List<FriendRelationshipData> GetDataList()
	{
		List<FriendRelationshipData> lst = new List<FriendRelationshipData>();

		for (int i = 0; i < this.lstData.Count; ++i)
			lst.Add(this.lstData[i]);

		return lst;
	}

	/// <summary>
	/// 해당 단계의 관계 포인트 리턴
	/// </summary>
	/// <param name="relationshipPeriod"></param>
	/// <returns></returns>
	static public int	GetRelationshipPoint(int relationshipPeriod)
	{
		FriendRelationshipData _data = FriendRelationshipTBL.Inst.GetData(relationshipPeriod);
		if (_data == null)
			return 0;

		return _data.relationshipPoint;
	}

	/// <summary>
	/// 해당 단계의 문자열 ID값 리턴
	/// </summary>
	/// <param name="relationshipPeriod"></param>
	/// <returns></returns>
	static public int	GetRelationshipStringID(int relationshipPeriod)
	{
		FriendRelationshipData _data = FriendRelationshipTBL.Inst.GetData(relationshipPeriod);
		if (_data == null)
			return 0;

		return _data.stringID;
	}

	static public int	GetMinRelationshipLevel()
	{
		return FriendRelationshipTBL.Inst.minRelationshipLevel;
	}
}
