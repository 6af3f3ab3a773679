using UnityEngine;

public class NewDailyMissionListItemUI : UIBase
{

    [UnityEngine.SerializeField] private UISprite sprite_Title; //별칭 랭킹
    [UnityEngine.SerializeField] private UILabel label_Title; //미션 n 완료
    [UnityEngine.SerializeField] private UILabel label_ClearCount; //(1/3)
    [UnityEngine.SerializeField] private UILabel label_Mission;     //일일 퀘스트를 10개 완료함. 



    [UnityEngine.SerializeField] private Unit.ItemUnitUI itemUI;    //보상 아이템

    [UnityEngine.SerializeField] private GameObject goLockGroup;    //잠금 상태 버튼, 예약 버튼셋
    [UnityEngine.SerializeField] private UILabel label_Rock;     //잠금, 예약 안내 텍스트
    [UnityEngine.SerializeField] private UISprite sprite_Arrow;  //;마지막 보상 아이템이 아닐경우만 표출

    [UnityEngine.SerializeField] private UIButton Btn_Complete; //미션 완료 (비활성)
    [UnityEngine.SerializeField] private UIButton Btn_Move;     //이동
    [UnityEngine.SerializeField] private UIButton Btn_GetReward; //보상 받기

    public dgOnUIEventArg2 onClickGetReward;
    public System.Action<object> onClickMove;          //미션 상세 정보 이동

    public NewDailyMissionTBLData data { get; private set; }       //미션 데이터 테이블
    public int currMissionStep { get; private set; }
    public int rewardCnt { get; private set; }
    public int missionMaxCnt { get; private set; }

    /// <summary>
    /// 리스트 아이템 상태값 정보 
    /// </summary>
    public MissionState missionState { get { return GetMissionState(); } }


    /// <summary>
    /// 해당 아이템 미션 달성 카운트 
    /// </summary>
    public int missionClearCount { get; private set; }


    /// <summary>
    ///  미션 상태값 
    /// </summary>
    public enum MissionState
    {
        Current = 0,        //진행중
        Reward,             //보상받기
        Complete,           //완료
        Reservation,        //예약
        Lock,               //잠금
    }

    #region Apply 
    /// <summary>
    /// Fills one step of the list; a null row is ignored, so the previous data and visuals stay as
    /// they were.
    /// </summary>
    public void Apply(NewDailyMissionTBLData data, int currMissionStep, int rewardCnt, int missionMaxCnt, int clearCount)
    {
        if (null == data)
            return;

        this.data = data;

        this.currMissionStep = currMissionStep;     // N단계 미션 
        this.rewardCnt = rewardCnt;                 // 수령한 리워드 만큼 다음 보상은 잠김
        this.missionMaxCnt = missionMaxCnt;         // 미션 최대 개수

        this.missionClearCount = clearCount;        // 현재 미션 카운트

        Apply_MissionState();
    }

    /// <summary>
    /// 리워드 받고 난 직후 정보 갱신
    /// </summary>
    public void Adjust(int recvRewardCnt)
    {
        // Reruns Apply with only the received-reward count changed, so every state, button and
        // title recolors from the new count.
        Apply(data, currMissionStep, recvRewardCnt, missionMaxCnt, missionClearCount);
    }

    private ItemTBLData GetItemData(int itemUID)
    {
        return ItemTBL.GetData(itemUID);
    }

    private void Apply_MissionState()
    {
        Apply_BtnState();
        Apply_Title();

        if (null != itemUI)
        {
            itemUI.SetToolTip(null, false);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
            itemUI.Apply(new ItemUnit(data.nReward_Item, data.nReward_Count), false);
        }

        //미션 설명 내용
        UIUtil.SetLabel(label_Mission, data.szMission_Text, CustomColor.Color_10);

        //마지막 아이템시 화살표 비활성
        UIUtil.SetActive(sprite_Arrow, (missionMaxCnt <= data.nMission_Stage) ? false : true);
    }

    /// <summary>
    /// Reads missionState several times; each read recomputes GetMissionState from the current
    /// fields, so Apply must set all of them before this runs.
    /// </summary>
    private void Apply_BtnState()
    {
        UIUtil.SetActive(goLockGroup, (missionState == MissionState.Lock || missionState == MissionState.Reservation) ? true : false);
        if (missionState == MissionState.Lock)
        {
            UIUtil.SetLabel(label_Rock, 936037);
        }
        else if (missionState == MissionState.Reservation)
        {
            UIUtil.SetLabel(label_Rock, 936038);
        }

        UIUtil.SetButton(Btn_Complete, true, 936014);
        UIUtil.SetButton(Btn_Move, true, 936012);
        UIUtil.SetButton(Btn_GetReward, true, 936013);

        // Exactly one of the three buttons is shown per state; Lock and Reservation show none and
        // rely on the lock group instead.
        UIUtil.SetActive(Btn_Complete, missionState == MissionState.Complete ? true : false);     //미션완료 비활성
        UIUtil.SetActive(Btn_Move, missionState == MissionState.Current ? true : false);     //이동
        UIUtil.SetActive(Btn_GetReward, missionState == MissionState.Reward ? true : false);     //보상 받기
    }

    private void Apply_Title()
    {
        UIUtil.SetColor(sprite_Title, missionState == MissionState.Current || missionState == MissionState.Reward ? CustomColor.Color_20 : CustomColor.Color_09);
        UIUtil.SetLabel(label_Title, Manage.Utility.GetString(936010), missionState == MissionState.Current || missionState == MissionState.Reward ? CustomColor.Color_07 : CustomColor.Color_11);
        UIUtil.SetLabel(label_ClearCount, GetMissionStageText(), missionState == MissionState.Current || missionState == MissionState.Reward ? CustomColor.Color_13 : CustomColor.Color_11);
    }

    private string GetMissionStageText()
    {
        return string.Format(Manage.Utility.GetString(936011), data.nMission_Stage, missionMaxCnt);
    }
    #endregion

    #region Get 
    /// <summary>
    /// Example with currMissionStep 3 and rewardCnt 2: stage 3 is Current until the clear count
    /// meets nMission_Condition, then Reward; stages 1–2 are Complete; stage 4 is Lock.
    /// </summary>
    private MissionState GetMissionState()
    {
        // 완료 / 진행중인 미션 / 보상받기
        if (data.nMission_Stage == currMissionStep)
        {
            //이 조건에 해당할시 진행 할수 있는 미션은 없음.
            if (currMissionStep == rewardCnt)
                return MissionState.Complete;

            // When rewardCnt exceeds currMissionStep on the current stage, neither branch returns
            // and the row falls through to Lock.
            if (rewardCnt < currMissionStep)
                return (this.missionClearCount < data.nMission_Condition) ? MissionState.Current : MissionState.Reward;
        }
        else
        {
            // 완료된 미션 
            if (data.nMission_Stage < currMissionStep)
                return MissionState.Complete;

            // 예약중인 미션
            if (currMissionStep <= rewardCnt && data.nMission_Stage == (currMissionStep + 1))
                return MissionState.Reservation;
        }

        return MissionState.Lock;
    }
    #endregion

    #region Button Event 
    /// <summary>
    /// 이동 버튼 [ 세부 창으로 이동 ]
    /// </summary>
    public void OnClickMove()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null == data)
            return;

        if (null != onClickMove)
            onClickMove(data);
    }

    /// <summary>
    /// 리워드 받기 버튼
    /// </summary>
    public void OnClickGetReward()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Sends the reward request directly rather than through onClickGetReward; the list
        // refreshes later through Adjust.
        Net.GProtocol.OnSend_R_COMEBACK_MISSION_REWARD();
    }
    #endregion
}
