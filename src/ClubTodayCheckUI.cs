/*
 * Shows today's club attendance: the checked-in members as small rows in a grid, plus their count
 * against all club members. Init sets the fixed labels and builds the pool of row objects, so it
 * must run before Apply. Apply rebuilds the rows from member keys and updates the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubTodayCheckUI : UIBase
{
    [SerializeField]
    UIScrollView  uiScrollView;

    [SerializeField]
    UIGrid uiGrid;

    [SerializeField]
    UILabel label_TodayCheck;

    [SerializeField]
    UILabel label_CheckValue;

    [SerializeField]
    UILabel label_Accumulate;

    private List<ClubSmallMemberItemUI> memberInfoList = new List<ClubSmallMemberItemUI>();

    public GameObjectPool goPool { get; private set; }

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_TodayCheck, 970401);
        UIUtil.SetLabel(label_Accumulate, 970402);

        Init_CheckMember();
    }

    private void Init_CheckMember()
    {
        goPool = GameObjectPool.MakeComponent(base.gameObject,
            UIManager.LoadOBJ(new UIResc("Club/ItemUI/ClubSmallMemberItemUI")), 30, 10);
    }

    public void Apply(List<int> memberList)
    {
        if(memberList == null) { return; }

        // 출석 유저 및 인원
        Apply_memberList(memberList);
        // The count uses every key passed in, including keys that produced no row. For example, 5
        // keys with 20 members puts 5 and 20 into the format.
        UIUtil.SetLabel(label_CheckValue, 
            string.Format( Manage.Utility.GetString(970403), memberList.Count, Singleton<ClubManager>.Inst.members.length));
    }

    // 출석 유저 목록
    private void Apply_memberList(List<int> memberList)
    {
        if (memberList == null) { return; }
        
        // Old rows go back to the pool before rebuilding; a member key not found yields a null
        // user and no row.
        memberInfoList.Clear();
        goPool.Remove(uiGrid.gameObject);
        
        for (int inputIdx = 0; inputIdx < memberList.Count; ++inputIdx)
        {
            Club.User userinfo = Singleton<ClubManager>.Inst.members.Find(memberList[inputIdx]);
            if (null == userinfo) { continue; }

            // Rows are taken from the pool as children of the grid and kept in memberInfoList.
            GameObject listObject = goPool.AddChild(uiGrid.gameObject);
            if (null != listObject)
            {
                ClubSmallMemberItemUI listInfo = listObject.GetComponent<ClubSmallMemberItemUI>();
                listInfo.Apply(userinfo);

                memberInfoList.Add(listInfo);
            }
        }

        // 스크롤 리셋
        uiScrollView.ResetPosition();
        uiGrid.Reposition();
    }
}
