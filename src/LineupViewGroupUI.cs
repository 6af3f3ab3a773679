using System;
using UnityEngine;

public class LineupViewGroupUI : UIBase
{
	/// <summary>
	/// Each group is a serialized holder that builds its UI from a prefab in Init. A group with no
	/// root or prefab stays empty.
	/// </summary>
	[SerializeField] protected TeamInfoGroup	    groupTeamInfo;	    //팀 정보 정보 표기
	[SerializeField] protected SelectTapGroup	    groupSelectTap;	    //모니터링 팀 탭
	[SerializeField] protected PlayerListGroup      groupPlayerList;    //선수 목록 정보
	[SerializeField] protected StaffListGroup       groupStaffList;	    //스탭 목록
	[SerializeField] protected StaffEffectGroup     groupStaffEffect;   //변경될 스티 효과
    [SerializeField] protected UniformInfoGroup     groupUniformInfo;   //유니폼 정보
    [SerializeField] protected TeamBaseInfoGroup    groupTeamBaseInfo;  //팀 보드 배경 정보
    [SerializeField] protected ClubBaseInfoGroup    groupClubBaseInfo;  //클럽 클랜 정보(만약 해당 게임에 존재한다면)
    [SerializeField] protected VersusRecordGroup    groupVersusRecord;  //상대전적 정보
    [SerializeField] protected AuctionGraphGroup    groupAcutionGraph;  //경매 시세 정보

    //초기화
    public override void Init()
	{
		base.Init();

		groupTeamInfo.Init();
		groupSelectTap.Init();
		groupPlayerList.Init();
		groupStaffList.Init();
		groupStaffEffect.Init();
        groupUniformInfo.Init();
        groupTeamBaseInfo.Init();
        groupClubBaseInfo.Init();
        groupVersusRecord.Init();
        groupAcutionGraph.Init();
	}

    //정리
    public override void Clear()
    {
		groupTeamInfo.Clear();
		groupSelectTap.Clear();
		groupPlayerList.Clear();
		groupStaffList.Clear();
		groupStaffEffect.Clear();
        groupUniformInfo.Clear();
        groupTeamBaseInfo.Clear();
        groupClubBaseInfo.Clear();
        groupVersusRecord.Clear();
        groupAcutionGraph.Clear();

        // The base class is cleared last, after all child groups, which is the reverse of Init
        // where base goes first.
        base.Clear();
    }

    #region Group Class
    //그룹객체 UI: 스크립트 필수 포함
    public class GroupUI<T> where T : UIBase
	{
		public T uiObject { get; private set; }

		[SerializeField] private GameObject		root_object;	//루트 오브젝트
		[SerializeField] private T				prefab_object;	//실제 클래스 타입

		/// <summary>
		/// True only between a successful Init and Clear.
		/// </summary>
		public bool isValie { get { return (null != uiObject) ? true : false; } }
		
		//활성화
		public void SetActive ( bool value )
		{
			UIUtil.SetActive(root_object, value);
		}

		//실질적인 초기화
		public void Init ()
		{
			// Calling Init twice builds a second UI object and drops the reference to the first
			// without clearing it.
			if (null != root_object && null != prefab_object)
				uiObject = MakeUI<T>(root_object, new UIResc(prefab_object));
		}
	
		//정리
		public void Clear ()
		{
			if (null != uiObject)
			{
				uiObject.Clear();
				// The reference is nulled so that a repeated Clear is a no-op.
				uiObject = null;
			}
		}
	}

	//팀 정보 정보 표기
	[System.Serializable] public class TeamInfoGroup : GroupUI<Unit.TeamInfoUI>
	{
		
	}

	//모니터링 팀 탭
	[System.Serializable] public class SelectTapGroup : GroupUI<LineupSelectTapUI>
	{

	}

	//선수 목록 정보
	[System.Serializable] public class PlayerListGroup : GroupUI<LineupViewPlayerListUI>
	{
		
	}

	//스탭 목록
	[System.Serializable] public class StaffListGroup : GroupUI<LineupViewStaffListUI>
	{
		
	}

	//변경될 스티 효과
	[System.Serializable] public class StaffEffectGroup : GroupUI<LineupStaffEffectInfoUI>
	{
		
	}

    //유니폼 정보
    [System.Serializable] public class UniformInfoGroup : GroupUI<UniformInfoItemUI>
    {

    }

    //팀 보드 배경 정보
    [System.Serializable]
    public class TeamBaseInfoGroup : GroupUI<LineupTeamBaseInfoUI>
    {

    }

    //클럽 클랜 정보(만약 해당 게임에 존재한다면)
    [System.Serializable]
    public class ClubBaseInfoGroup : GroupUI<LineupClubBaseInfoUI>
    {

    }

    //상대전적 정보
    [System.Serializable] public class VersusRecordGroup : GroupUI<LineupVersusRecordUI>
    {

    }

    //경매 시세 정보
    [System.Serializable]
    public class AuctionGraphGroup : GroupUI<AuctionGraphUI>
    {

    }
    #endregion
}
