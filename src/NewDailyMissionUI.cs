/*
 * Hosts the scrolling list of mission steps. Init creates the row list and a pool. Apply rebuilds
 * the rows from table data, gives each one the shared progress values, and scrolls so the first
 * unclaimed step sits at the start. Adjust re-evaluates the existing rows with a new reward count
 * and scrolls again. Apply and Adjust rely on missionObjList from Init, which Clear sets to null.
 * Row move clicks come back to OnClickMove, which follows the mission's link.
 */
using UnityEngine;
using System.Collections.Generic;

// 리워드_미션( IAP 이벤트 - 일일퀘스트 )
public class NewDailyMissionUI : UIBase
{
    private List<NewDailyMissionListItemUI> missionObjList;
    GameObjectPool goPool_NewDailyMission;



    [UnityEngine.SerializeField] private UIGrid grid_List;
    [UnityEngine.SerializeField] private UIScrollView sv;
    [UnityEngine.SerializeField] private GameObject element_NewDailyMission;
    [UnityEngine.SerializeField] private UILabel label_Guide;
    [UnityEngine.SerializeField] private UILabel label_OKTitle;

    private List<NewDailyMissionTBLData> missionList { get; set; }      //전체 리스트 

    public int currMission { get; private set; }                        //현재 미션 진행
    public int missionMaxCnt { get; private set; }                      //최대 미션 카운트
    public int missionClearCount { get; private set; }                  //현재 미션 클리어 개수

    #region UI Event
    public override void Init()
    {
        base.Init();
        if (null == missionObjList)
            missionObjList = new List<NewDailyMissionListItemUI>();

        if (null == goPool_NewDailyMission)
            goPool_NewDailyMission = GameObjectPool.MakeComponent(gameObject, element_NewDailyMission, 30);

        UIUtil.SetLabel(label_OKTitle, 900081);
    }

    public override void Clear()
    {
        missionObjList.Clear();
        missionObjList = null;

        base.Clear();
    }

    public override bool Shuts()
    {
        return true;
    }
    #endregion

    #region Apply 
    public void Apply(List<NewDailyMissionTBLData> list, int currMission, int rewardCount, int maxCount, int clearCount, int userCase)
    {

        this.currMission = currMission;                 // N단계 미션 
        this.missionMaxCnt = maxCount;                  // 미션 최대 개수
        this.missionClearCount = clearCount;            // 현재 미션 카운트

        Apply_GuideText(userCase);
        // Earlier rows under the grid go back to the pool before rebuilding, so repeated Apply
        // calls don't stack rows.
        if (null != goPool_NewDailyMission)
            goPool_NewDailyMission.Remove(grid_List.gameObject);
        missionObjList.Clear();

        for (int i = 0; i < list.Count; i++)
        {
            NewDailyMissionTBLData data = list[i];

            NewDailyMissionListItemUI missionObj = MakePoolElement(grid_List.gameObject, data, currMission, rewardCount, maxCount, clearCount);

            if (null != missionObj)
                missionObjList.Add(missionObj);
        }

        grid_List.repositionNow = true;

        if (null != sv)
        {
            sv.ResetPosition();
            // With cellWidth 200, maxCount 5 and rewardCount 2, the view moves by -400 so the
            // third step is first. When all 5 are claimed, it moves by -800 so the last step stays
            // in view. When rewardCount is 0, there is no shift after the reset.
            if (maxCount == rewardCount)
                sv.MoveRelative(new Vector3(grid_List.cellWidth * -(rewardCount -1), 0f, 0f));
            else
                sv.MoveRelative(new Vector3(grid_List.cellWidth * -(rewardCount), 0f, 0f));
        }
    }
    
    /// <summary>
    /// Only userCase 1 and 2 set text; any other value leaves the label as it was.
    /// </summary>
    private void Apply_GuideText(int userCase)
    {
        //지정된 시간 이후, 리워드 받기를 하였음.
        if (userCase == 1)
        {
            UIUtil.SetLabel(label_Guide, 936016, CustomColor.Color_10);
            //안내 텍스트 
        }
        //해당 설치 기간은 이미 보상을 다 받았음.
        else if (userCase == 2)
        {
            UIUtil.SetLabel(label_Guide, 936033, CustomColor.Color_10);
        }
    }

    private NewDailyMissionListItemUI MakePoolElement(GameObject grid, NewDailyMissionTBLData data, int currMission, int rewardCount, int maxCount, int clearCount)
    {
        // A row is skipped when the pool returns no object, so missionObjList can hold fewer rows
        // than the list.
        GameObject newObj = goPool_NewDailyMission.AddChild(grid);
        if (newObj == null)
            return null;

        NewDailyMissionListItemUI item = newObj.GetComponent<NewDailyMissionListItemUI>();
        if (null != item)
        {
            item.onClickMove = OnClickMove;
            item.Apply(data, currMission, rewardCount, maxCount, clearCount);
        }

        return item;
    }

    /// <summary>
    /// 리워드 수령 이후 갱신
    /// </summary>
    public void Adjust(int missionStep, int recvRewardCnt)
    {
        foreach(var data in missionObjList)
        {
            data.Adjust(recvRewardCnt);
        }

        //스크롤뷰 위치재설정
        if (null != sv)
        {
            sv.ResetPosition();
            if (missionMaxCnt == recvRewardCnt)
                sv.MoveRelative(new Vector3(grid_List.cellWidth * -(recvRewardCnt -1), 0f, 0f));
            else
                sv.MoveRelative(new Vector3(grid_List.cellWidth * -(recvRewardCnt), 0f, 0f));
        }
    }
    #endregion

    #region Button Event 
    public void OnClickGetRewardBtn()
    {
        // Only sends the reward request; rows change when Adjust is called.
        Net.GProtocol.OnSend_R_COMEBACK_MISSION_REWARD();
    }

    // 미션 별칭 창 이동
    public void OnClickMove(object mission)
    {
        // Anything that isn't a mission table entry is ignored.
        var m = mission as NewDailyMissionTBLData;
        if (m != null)
            AppMove.Action(m.link_Type, m.link_SubType);
    }
    #endregion
}
