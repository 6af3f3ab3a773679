/*
 * One tile of the mission lobby, set up by Apply for one MissionLobbySelectUI.BTN value. The daily
 * mission, achievement and collection tiles show a completion percentage with a progress bar. The
 * hall of fame tile shows a remaining-time text that Update rewrites every frame, and the club
 * mission tile sets only its title. OnPress and OnRelease swap the two background sprites and the
 * text colours. The On* button methods report the matching MissionSubScene.Type through
 * onClickAction, which MissionLobbySelectUI assigns after Apply.
 */
using UnityEngine;
using System;
                        
#region 미션 로비 개별 항목 (1개)
public class MissionLobbyItemUI : UIBase
{
    [SerializeField] UILabel label_Title;

    [SerializeField] UISprite[] sprite_Background;
    [SerializeField] UILabel label_DescTitle;
    [SerializeField] UILabel label_Desc;

    [SerializeField] GameObject goProgressGroup;
    [SerializeField] UIProgressBar uiProgressInfo;
    [SerializeField] UILabel label_ProgressRate;
    [SerializeField] UILabel label_Precent;
    
    [SerializeField] GameObject go_EventGroup;
    [SerializeField] NoticeMarkUI ui_NoticeMark;

    public Action<MissionSubScene.Type> onClickAction;

    /// <summary>
    /// Max means the tile has not been applied yet, so Update does nothing until Apply sets a type.
    /// </summary>
    MissionLobbySelectUI.BTN btnType       = MissionLobbySelectUI.BTN.Max;

    #region Fucntions
    public override void Init()
    {
    }
    private void Update()
    {
        switch(btnType)
        {
            case MissionLobbySelectUI.BTN.HallofFame:
                {
                    // Only non-negative remaining time is written, so once the time runs out the
                    // label keeps its last text.
                    if(Singleton<HallofFameManager>.Inst.WekklyRankExpireTime.remainTime.TotalSeconds >= 0)
                        UpdateHallofFameExpireTime(Singleton<HallofFameManager>.Inst.WekklyRankExpireTime.remainTime);
                }
                break;
        }
    }

    /// <summary>
    /// 세팅
    /// </summary>
    public void Apply(MissionLobbySelectUI.BTN type, int achieveCount)
    {
        btnType = type;
        switch (type)
        {
            case MissionLobbySelectUI.BTN.Mission:
                SetMission(achieveCount);
                break;
            case MissionLobbySelectUI.BTN.Achievement:
                SetAchievement(achieveCount);
                break;
            case MissionLobbySelectUI.BTN.Collection:
                SetCollection(achieveCount);
                break;
            case MissionLobbySelectUI.BTN.HallofFame:
                SetHallofFame(achieveCount);
                break;
            case MissionLobbySelectUI.BTN.ClubMission:
                SetClubMission(achieveCount);
                break;
        }

        // Resets the tile to its released look after every Apply.
        OnRelease();
    }

    /// <summary>
    /// 일일 미션 정보 세팅
    /// </summary>
    private void SetMission(int achieveCount)
    {
        SetTitle(901040);

        int achieveTotal = Singleton<MissionDailyManager>.Inst.m_missionDailyList.Count;
        // Float division, then truncation: 3 done out of 8 gives 37.5, which is shown as 37.
        int achivePer = (int)(((float)achieveCount / (float)achieveTotal) * 100.0f);

        SetDescInfo(901044, string.Format("{0}%({1}/{2})", achivePer, achieveCount, achieveTotal));
        SetProgressInfo(achivePer, true);
        SetEvnetInfo(false);
    }

    /// <summary>
    /// 업적 정보 세팅
    /// </summary>
    private void SetAchievement(int achieveCount)
    {
        SetTitle(901041);

        int achieveTotal = Singleton<AchievementManager>.Inst.TotalCount;
        int achivePer = (int)(((float)achieveCount / (float)achieveTotal) * 100.0f);

        SetDescInfo(901044, string.Format("{0}%({1}/{2})", achivePer, achieveCount, achieveTotal));
        SetProgressInfo(achivePer, true);
        SetEvnetInfo(false);
    }

    /// <summary>
    /// 컬렉션 정보 세팅
    /// </summary>
    private void SetCollection(int achieveCount)
    {
        SetTitle(901042);

        int achieveTotal = CollectionTBL.GetCollectionIDList().Count;
        int achivePer = (int)(((float)achieveCount / (float)achieveTotal) * 100.0f);

        SetDescInfo(901044, string.Format("{0}%({1}/{2})", achivePer, achieveCount, achieveTotal));
        SetProgressInfo(achivePer, true);
        SetEvnetInfo(false);
    }
    
    private void SetHallofFame(int achieveCount)
    {
        SetTitle(901043);
        // The description starts empty, and Update then fills it with the remaining time every
        // frame.
        SetDescInfo(901045, string.Empty);
        SetProgressInfo(0, false);
        SetEvnetInfo(false);
    }

    /// <summary>
    /// Only the title is set, so the description, progress and event groups keep whatever state
    /// they already had.
    /// </summary>
    private void SetClubMission(int achieveCount)
    {
        // 타이틀 세팅
        SetTitle(970104); // 클럽 미션
    }

    private void UpdateHallofFameExpireTime(TimeSpan dt)
    {
        UIUtil.SetLabel(label_Desc, GetExpireTime(dt));
    }

    /// <summary>
    /// 타이틀 (999 미션, 업적, 컬렉션)
    /// </summary>
    private void SetTitle(int stringID)
    {
        UIUtil.SetLabel(label_Title, stringID);
    }

    private void SetDescInfo(int descTitleID, string desc)
    {
        UIUtil.SetLabel(label_DescTitle, descTitleID);
        UIUtil.SetLabel(label_Desc, desc);
    }

    private void SetProgressInfo(int achievePer, bool isActive)
    {
        UIUtil.SetActive(goProgressGroup, isActive);
        if (isActive == true)
        {
            UIUtil.SetLabel(label_ProgressRate, achievePer);
            UIUtil.SetLabel(label_Precent, "%");
            // The bar takes a fraction from 0 to 1, so 37 becomes 0.37.
            UIUtil.SetProgressBar(uiProgressInfo, (achievePer / 100.0f), true);
        }
    }

    private void SetEvnetInfo(bool isActive)
    {
        UIUtil.SetActive(go_EventGroup, isActive);
    }

    /// <summary>
    /// 명예전당 - 남은시간 표시 
    /// </summary>
    private string GetExpireTime(TimeSpan dt)
    {
        string timeStr = string.Empty;

        // Only the largest non-zero unit is shown. For example, 2 days and 5 hours gives the day
        // text with 2, and 0 days with 3 hours gives the hour text with 3. Anything under a minute
        // gives the literal "1".
        if (0 < dt.Days) //일단위
            timeStr = Manage.Utility.GetStringFormat(901019, dt.Days);
        else if (0 < dt.Hours) //시간 단위
            timeStr = Manage.Utility.GetStringFormat(901020, dt.Hours);
        else if (0 < dt.Minutes) //분단위
            timeStr = Manage.Utility.GetStringFormat(901021, dt.Minutes);
        else //1분미만
            timeStr = "1";

        return timeStr;
    }

    /// <summary>
    /// 터치 했을 때에 UI 변경
    /// </summary>
    private void RefreshUIByMouseClickEvent(bool isPress)
    {
        // Index 0 is the released background and index 1 the pressed one, and exactly one of them
        // is active.
        UIUtil.SetActive(sprite_Background[0], isPress ? false : true);
        UIUtil.SetActive(sprite_Background[1], isPress ? true : false);

        if (label_DescTitle != null)
        {
            label_DescTitle.color = (isPress == false) ? ContentsColorTBL.GetColor(ContentsColorTBL.Key.Title3) : ContentsColorTBL.GetColor(ContentsColorTBL.Key.Title3P);
        }

        if (label_Desc != null)
        {
            label_Desc.color = (isPress == false) ? ContentsColorTBL.GetColor(ContentsColorTBL.Key.Description6) : ContentsColorTBL.GetColor(ContentsColorTBL.Key.Title3P);
        }
    }
    #endregion

    #region Action Methods
    public void OnPress()
    {
        RefreshUIByMouseClickEvent(true);
    }
    public void OnRelease()
    {
        RefreshUIByMouseClickEvent(false);
    }
    public void OnMission()
    {
        // This handler and the three that follow call onClickAction without a null check. Only
        // OnClubMission guards against a null action.
        onClickAction(MissionSubScene.Type.Mission);
    }
    public void OnAchievement()
    {
        onClickAction(MissionSubScene.Type.Achievement);
    }
    public void OnCollection()
    {
        onClickAction(MissionSubScene.Type.Collection);
    }
    public void OnHallofFame()
    {
        onClickAction(MissionSubScene.Type.HallofFame);
    }
    public void OnClubMission()
    {
        if (onClickAction != null)
        {            
            onClickAction(MissionSubScene.Type.ClubMission);
        }
    }
    #endregion
}
#endregion
