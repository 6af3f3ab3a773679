/*
 * Drives the main menu screen: Init fills button labels from string ids, hooks social channel
 * updates and the banner, and hides buttons by platform and table flags; Clear removes the social
 * hook. Every button handler forwards a BTN value, plus banner data for banners, to onClickAction,
 * so the owning scene decides what happens. Press and release handlers restyle one menu tile
 * through RefreshUIByMouseClickEvent, which also has the nested GameModeInfoUI swap its team
 * sprite. The owner pushes data in through the Set and Refresh methods and must keep calling
 * UpdateUI so effect prefabs attach after the start animation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Manage;

public class MainMenuSceneUI : UIBase
{
    /// <summary>
    /// Values double as indices into icon, background, cover and sprite_TeamImage and as the number
    /// in sprite names such as "B_ICON_00{0}" and "M_PLAYER_{0}", so reordering them changes which
    /// tile and sprite is used.
    /// </summary>
    public enum SYVIZO_MENU_TYPE
    {
        Scout,
        Mission,
        Inventory,
        Shop,
        Club,
        PlayMode,
        TeamManagement,
        MAX,
    };
    /// <summary>
    /// Shows the team-specific tile art; Apply starts the intro animation and RefreshAnimation adds
    /// the effect prefabs only after it has stopped playing.
    /// </summary>
    [Serializable]
    public class GameModeInfoUI
    {
        /// <summary>
        /// Set by SetTeamImage and cleared by RefreshAnimation, so effects are attached once per
        /// Apply.
        /// </summary>
        bool bStartAnim = false;
        [SerializeField] Animation anim_Start;
        [SerializeField] UISprite[] sprite_TeamImage;
        [SerializeField] UISprite sprite_PlayballBG;

        [SerializeField] GameObject root_PlayMode;
        [SerializeField] GameObject root_Shop;
        [SerializeField] GameObject root_Light;

    public void Init()
        {
        }
        public void Apply()
        {
            SetTeamImage();
        }
        /// <summary>
        /// Polled through UpdateUI; while the animation is still playing this returns without
        /// change.
        /// </summary>
        public void RefreshAnimation()
        {
            if (bStartAnim && anim_Start.isPlaying == false)
            {
                SetEffectImage();
                bStartAnim = false;
            }
        }
        /// <summary>
        /// Each access loads the asset again from a bundle path keyed by the current team number,
        /// e.g. team 3 gives "UIMain/3".
        /// </summary>
        GameObject eff_playMode { get { return AssetLoader.LoadAsset<GameObject>(string.Format("UIMain/{0}", Singleton<UserBase>.Inst.TeamNo), "Eff_PlayMode"); } }
        GameObject eff_shop { get { return AssetLoader.LoadAsset<GameObject>(string.Format("UIMain/{0}", Singleton<UserBase>.Inst.TeamNo), "Eff_Shop"); } }
        GameObject eff_light { get { return AssetLoader.LoadAsset<GameObject>(string.Format("UIMain/{0}", Singleton<UserBase>.Inst.TeamNo), "Eff_Light"); } }
        private void SetEffectImage()
        {
            UIUtil.GetPrefab(root_PlayMode, eff_playMode);
            UIUtil.GetPrefab(root_Shop, eff_shop);
            UIUtil.GetPrefab(root_Light, eff_light);
        }

        private void SetTeamImage()
        {
            // Rewinding first makes a repeated Apply restart the animation from its start instead
            // of continuing it.
            anim_Start.Rewind();
            anim_Start.Play();
            bStartAnim = true;

            int team_no = Singleton<UserBase>.Inst.TeamNo;

            // sprite_TeamImage is indexed by SYVIZO_MENU_TYPE, so it needs at least TeamManagement +
            // 1 (7) slots even though the Inventory and Club slots are never set here.
            AppAtlas.Utility.SetMainSprite(AppAtlas.AtlasType.MainMenuTeamTexture, sprite_TeamImage[(int)SYVIZO_MENU_TYPE.PlayMode], string.Format("M_PLAYER_{0}", (int)SYVIZO_MENU_TYPE.PlayMode), team_no);
            AppAtlas.Utility.SetMainSprite(AppAtlas.AtlasType.MainMenuTeamTexture, sprite_TeamImage[(int)SYVIZO_MENU_TYPE.Scout], string.Format("M_PLAYER_{0}", (int)SYVIZO_MENU_TYPE.Scout), team_no);
            AppAtlas.Utility.SetMainSprite(AppAtlas.AtlasType.MainMenuTeamTexture, sprite_TeamImage[(int)SYVIZO_MENU_TYPE.Mission], string.Format("M_PLAYER_{0}", (int)SYVIZO_MENU_TYPE.Mission), team_no);
            AppAtlas.Utility.SetMainSprite(AppAtlas.AtlasType.MainMenuTeamTexture, sprite_TeamImage[(int)SYVIZO_MENU_TYPE.Shop], string.Format("M_PLAYER_{0}", (int)SYVIZO_MENU_TYPE.Shop), team_no);
            AppAtlas.Utility.SetMainSprite(AppAtlas.AtlasType.MainMenuTeamTexture, sprite_TeamImage[(int)SYVIZO_MENU_TYPE.TeamManagement], string.Format("M_PLAYER_{0}", (int)SYVIZO_MENU_TYPE.TeamManagement), team_no);
            AppAtlas.Utility.SetMainSprite(AppAtlas.AtlasType.MainMenuTeamTexture, sprite_PlayballBG, "M_PLAYER_5_BG", team_no);
        }
        /// <summary>
        /// Switches the tile's team sprite between its normal and "_ON" names; Inventory and Club
        /// have no team sprite and fall through unchanged.
        /// </summary>
        public void RefreshUIByMouseClickEvent(SYVIZO_MENU_TYPE type, bool bPress)
        {
            switch (type)
            {
                case SYVIZO_MENU_TYPE.PlayMode:
                case SYVIZO_MENU_TYPE.Scout:
                case SYVIZO_MENU_TYPE.Mission:
                case SYVIZO_MENU_TYPE.TeamManagement:
                case SYVIZO_MENU_TYPE.Shop:
                {
                    int team_no = Singleton<UserBase>.Inst.TeamNo;
                    AppAtlas.Utility.SetMainSprite(AppAtlas.AtlasType.MainMenuTeamTexture, sprite_TeamImage[(int)type], string.Format(!bPress ? "M_PLAYER_{0}" : "M_PLAYER_{0}_ON", (int)type), team_no);
                }
                break;
            }
        }
    }
    [Serializable]
    public class MileageNoticeUI
    {
        [SerializeField] GameObject root;
        [SerializeField] UILabel label_Desc;
        [SerializeField] UISprite sprite_Mask;

        public void Init()
        {
            UIUtil.SetLabel(label_Desc, 936170);
        }
        /// <summary>
        /// Visibility follows the manager's current flag each time Apply is called, so it has to be
        /// called again after the flag changes.
        /// </summary>
        public void Apply()
        {
            UIUtil.SetActive(root, Singleton<GoodsManager>.Inst.isMileageNotice);
        }
    }

    /// <summary>
    /// Values index the label array; their order differs from SYVIZO_MENU_TYPE, e.g. Inventory is 4
    /// here but 2 there, so the two enums are not interchangeable.
    /// </summary>
    public enum BTN
    {
        PlayMode,
        Scout,
        Mission,
        TeamManagement,
        Inventory,
        Shop,
        Banner,
        Mail,
        Friend,
        Notice,
        AttendanceCheck,
        Google,
        FaceBook,
        Achievement,
        Roulette,
        StarShop,
        GameGuide,
        NewUser,
        Montyly,
        ChainShop,
        EventPopup,
        Club,
        MissionPackage,
        StepMission,
    }
    /// <summary>
    /// Every On handler calls this without a null check, so it must be assigned before any button
    /// can be pressed.
    /// </summary>
    public Action<BTN, System.Object> onClickAction;
    public BannerUI bannerUI;
    public UILabel[] label;
    public UISprite[] icon;
    public UISprite[] background;
    public UISprite[] cover;

    [SerializeField] MileageNoticeUI uiMileageNotice;
    [SerializeField] GameModeInfoUI uiGameModeInfo;

    //------------------------[ New ]
    public UILabel label_TeamName;
    public UILabel label_Gold;
    public UILabel label_Cash;
    public UILabel label_Overall;
    public UISprite sprite_Overall;
    public GameObject[] eff_TeamOverall;
    public UILabel label_RosterPrice;
    public UILabel label_Monthly;
    public UISprite sprite_TeamLogo;
    public UISprite sprite_Monthly;
    public UISprite sprite_ClubIcon;
    public UILabel label_ClubName;

    [Header("Game Guide")]
    [SerializeField] GameObject goGameGuide;

    //------------------------[ Contents Group ]
    [Header("Contents Group")]

    public UIButton btn_NewUser;
    public UIButton btn_googleplay;
    public UIButton btn_achievement;
    public UIButton btn_faceBook;
    public UILabel label_NewUser;
    public UILabel label_NewUserTime;
    public UIButton button_Roulette;
    public GameObject go_RouletteNotiMark;

    public UIButton button_MissionPackage;

    public UIButton button_ClubMain;

    public UIButton button_Event;
    public UILabel label_EventTitle;
    public UILabel label_EventDesc;
    /// <summary>
    /// Holds the last banner passed to SetEventInfo, possibly null.
    /// </summary>
    BannerData2 banner_Text;

    //  ---------[ 카드 이벤트 ]
    public BannerSpacial2UI bannerSpacialUI;
    public UIGrid bannerGrid;

    public UIButton btn_StepMission;

    /// <summary>
    /// Toggled by OpenAchievementBtn to pick the tween direction.
    /// </summary>
    private bool achievementPlay = false;

    public GameObject goGuideButton;
    public GameObject contCheckGroup;
    public override void Init()
    {
        base.Init();

        if (null != uiMileageNotice)
            uiMileageNotice.Init();

        // Label texts come from string ids; label needs at least 26 slots because indices 24 and
        // 25 are set below.
        UIUtil.SetLabel(label[(int)BTN.PlayMode], 900900);
        UIUtil.SetLabel(label[(int)BTN.Scout], 900901);
        UIUtil.SetLabel(label[(int)BTN.Mission], 900902);
        UIUtil.SetLabel(label[(int)BTN.TeamManagement], 900903);
        UIUtil.SetLabel(label[(int)BTN.Inventory], 900940);
        UIUtil.SetLabel(label[(int)BTN.Shop], 900905);

        UIUtil.SetLabel(label[(int)BTN.Banner], 900906);
        UIUtil.SetLabel(label[(int)BTN.Mail], 900907);
        UIUtil.SetLabel(label[(int)BTN.Friend], 936154);
        UIUtil.SetLabel(label[(int)BTN.Notice], 900909);
        UIUtil.SetLabel(label[(int)BTN.AttendanceCheck], 900910);
        UIUtil.SetLabel(label[(int)BTN.Google], 900911);
        UIUtil.SetLabel(label[(int)BTN.FaceBook], 900942);
        UIUtil.SetLabel(label[(int)BTN.Achievement], 900914);
        UIUtil.SetLabel(label[(int)BTN.Roulette], 936403);
        UIUtil.SetLabel(label[(int)BTN.StarShop], 900916);
        UIUtil.SetLabel(label[(int)BTN.GameGuide], 900918);
        UIUtil.SetLabel(label[(int)BTN.NewUser], 900923);
        UIUtil.SetLabel(label[(int)BTN.Montyly], 970107);
        UIUtil.SetLabel(label[(int)BTN.ChainShop], 900931);
        UIUtil.SetLabel(label[(int)BTN.EventPopup], 900932);
        UIUtil.SetLabel(label[(int)BTN.Club], 900933);
        UIUtil.SetLabel(label[(int)BTN.MissionPackage], 900934);
        UIUtil.SetLabel(label[(int)BTN.StepMission], 900941);
        UIUtil.SetLabel(label[24], 900936);
        UIUtil.SetLabel(label[25], 991083);

        // The static hook lets later channel changes re-run button visibility; Clear resets it to
        // null.
        SocialManager.onUpdateMenuChannelConnect = UpdateChannelConnect;
        UpdateChannelConnect();

        // Banner clicks reach OnBanner with their data, which is forwarded as the BTN.Banner
        // argument.
        bannerUI.Initialize(1, OnBanner);

        SetRouletteOpenState();

        UIUtil.SetActive(goGameGuide, !Config.isCPBL);

        // Positioning waits in a coroutine; see SetGuidePostion.
        StartCoroutine(SetGuidePostion());
    }
    public override bool Shuts()
    {
        return base.Shuts();
    }
    public override void Clear()
    {
        // Unhooking here keeps later channel updates from calling into this instance after it is
        // cleared.
        SocialManager.onUpdateMenuChannelConnect = null;
        base.Clear();
    }
    public void OnPlayMode()
    {
        onClickAction(BTN.PlayMode, null);
    }
    public void OnScout()
    {
        onClickAction(BTN.Scout, null);
    }
    public void OnMission()
    {
        onClickAction(BTN.Mission, null);
    }
    public void OnTeamManageMent()
    {
        onClickAction(BTN.TeamManagement, null);
    }
    public void OnInventory()
    {
        onClickAction(BTN.Inventory, null);
    }
    public void OnShop()
    {
        onClickAction(BTN.Shop, null);
    }
    public void OnStarShop()
    {
        onClickAction(BTN.StarShop, null);
    }
    public void OnMail()
    {
        onClickAction(BTN.Mail, null);
    }
    public void OnFriend()
    {
        onClickAction(BTN.Friend, null);
    }
    public void OnNotice()
    {
        onClickAction(BTN.Notice, null);
    }
    public void OnAttendanceCheck()
    {
            onClickAction(BTN.AttendanceCheck, null);
    }
    public void OnGoogle()
    {
        onClickAction(BTN.Google, null);
    }
    public void OnFaceBook()
    {
        onClickAction(BTN.FaceBook, null);
    }
    public void OnAchievement()
    {
        onClickAction(BTN.Achievement, null);
    }
    /// <summary>
    /// The only handler that passes data; the rest send null as the second argument.
    /// </summary>
    public void OnBanner(CommonMainBannerData data)
    {
        onClickAction(BTN.Banner, data);
    }
    public void OnRoulette()
    {
        onClickAction(BTN.Roulette, null);
    }
    public void OnGameGuide()
    {
        onClickAction(BTN.GameGuide, null);
    }
    public void OnNewUser()
    {
        onClickAction(BTN.NewUser, null);
    }
    public void OnMonthly()
    {
        onClickAction(BTN.Montyly, null);
    }
    public void OnChainShop()
    {
        onClickAction(BTN.ChainShop, null);
    }
    public void OnEvent()
    {
        onClickAction(BTN.EventPopup, null);
    }
    public void OnClub()
    {
        onClickAction(BTN.Club, null);
    }
    public void OnMissionPackage()
    {
        onClickAction(BTN.MissionPackage, null);
    }
    public void OnStepMission()
    {
        onClickAction(BTN.StepMission, null);
    }
    //------------------------[ Mouse Event ]
    public void OnPressScoutMenu()
    {
        // The two numbers are raw label indices chosen per tile, not BTN values; only the first is
        // used for styling.
        OnPressMenu(SYVIZO_MENU_TYPE.Scout, 2, 19);
    }
    public void OnPressMissionMenu()
    {
        OnPressMenu(SYVIZO_MENU_TYPE.Mission, 3, 20);
    }
    public void OnPressInventoryMenu()
    {
        OnPressMenu(SYVIZO_MENU_TYPE.Inventory, 6, 24);
    }
    public void OnPressShopMenu()
    {
        OnPressMenu(SYVIZO_MENU_TYPE.Shop, 7, 22);
    }
    public void OnPressClubMenu()
    {
        OnPressMenu(SYVIZO_MENU_TYPE.Club, 4, 23);
    }
    public void OnPressPlayModeMenu()
    {
        OnPressMenu(SYVIZO_MENU_TYPE.PlayMode, 0, 0);
    }
    public void OnPressTeamManagementMenu()
    {
        OnPressMenu(SYVIZO_MENU_TYPE.TeamManagement, 5, 0);
    }
    
    public void OnReleaseScoutMenu()
    {
        OnReleaseMenu(SYVIZO_MENU_TYPE.Scout, 2, 19);
    }
    public void OnReleaseMissionMenu()
    {
        OnReleaseMenu(SYVIZO_MENU_TYPE.Mission, 3, 20);
    }
    public void OnReleaseInventoryMenu()
    {
        OnReleaseMenu(SYVIZO_MENU_TYPE.Inventory, 6, 24);
    }
    public void OnReleaseShopMenu()
    {
        OnReleaseMenu(SYVIZO_MENU_TYPE.Shop, 7, 22);
    }
    public void OnReleaseClubMenu()
    {
        OnReleaseMenu(SYVIZO_MENU_TYPE.Club, 4, 23);
    }
    public void OnReleasePlayModeMenu()
    {
        OnReleaseMenu(SYVIZO_MENU_TYPE.PlayMode, 0, 0);
    }
    public void OnReleaseTeamManagementMenu()
    {
        OnReleaseMenu(SYVIZO_MENU_TYPE.TeamManagement, 5, 0);
    }

    /// <summary>
    /// Press and release go through the same routine with isPress flipped, so a release fully
    /// restores the press changes.
    /// </summary>
    public void OnPressMenu(SYVIZO_MENU_TYPE type, int title1Idx, int title2Idx)
    {
        RefreshUIByMouseClickEvent(true, type, title1Idx, title2Idx);
    }
    public void OnReleaseMenu(SYVIZO_MENU_TYPE type, int title1Idx, int title2Idx)
    {
        RefreshUIByMouseClickEvent(false, type, title1Idx, title2Idx);
    }

    /// <summary>
    /// Pressing e.g. Shop (3) hides background[3], sets icon[3] to "B_ICON_003_ON" and colors icon
    /// and cover with table color 22; releasing restores color 7 and the plain sprite.
    /// </summary>
    void RefreshUIByMouseClickEvent(bool isPress, SYVIZO_MENU_TYPE type, int title1Idx , int title2Idx)
    {
        // 배경
            UIUtil.SetActive(background[(int)type], !isPress);
        // 아이콘
        UIUtil.SetSprite(icon[(int)type], string.Format(!isPress ? "B_ICON_00{0}" : "B_ICON_00{0}_ON", (int)type));
        UIUtil.SetColor(icon[(int)type], ContentsColorTBL.GetUIColor(isPress ? 22 : 7));
        // 커버
        UIUtil.SetColor(cover[(int)type], ContentsColorTBL.GetUIColor(isPress ? 22 : 7));
        // 게임 모드 설정
        uiGameModeInfo.RefreshUIByMouseClickEvent(type, isPress);
        // 타이틀1
        if(type == SYVIZO_MENU_TYPE.PlayMode)
            UIUtil.SetColor(label[title1Idx], ContentsColorTBL.GetUIColor(isPress ? 7 : 22));
        else
            UIUtil.SetColor(label[title1Idx], ContentsColorTBL.GetUIColor(isPress ? 7 : 1));
    }

    public void RefreshMileageNotice()
    {
        if (null != uiMileageNotice)
            uiMileageNotice.Apply();
    }

    IEnumerator SetGuidePostion()
    {
        // Runs 0.3 seconds after Init starts it, then checks both objects, since either may be
        // missing.
        yield return new WaitForSeconds(0.3f);

        if (null != goGuideButton && null != MainBottomUI.main.btn_Left)
        {
            var targetTrans = goGuideButton.transform;
            var originTrans = MainBottomUI.main.btn_Left.transform;
            
            // Both the parent's and the button's own local positions are copied so the guide
            // button lands where the bottom bar's left button is.
            targetTrans.parent.localPosition = originTrans.parent.localPosition;
            targetTrans.localPosition = originTrans.localPosition;
        }
    }

    public void OpenAchievementBtn()
    {
        achievementPlay = !achievementPlay;
        // Plays the tween forward when the flag turns true and backward when it turns false, so
        // each call reverses the last.
        btn_achievement.GetComponent<TweenPosition>().Play(achievementPlay);
    }

    /// <summary>
    /// Shows the better of the default and max rosters; if the team group is missing nothing is
    /// updated, money labels included.
    /// </summary>
    public void SetMyTeamInfo(UserBase userBase)
    {
        TeamGroupData teamGroup = TeamGroupTBL.GetData(userBase.TeamNo);
        if (teamGroup != null)
        {
            int idx = Roster.defRosterNo;
            int total = 0;
            int defOvr = Manage.Utility.GetLineupTotalOverall(Roster.defRosterNo);
            int maxOvr = Manage.Utility.GetLineupTotalOverall(Roster.maxRosterNo);

            // Ties go to the default roster; the chosen index also decides which roster price is
            // shown.
            if (defOvr >= maxOvr)
            {
                idx = Roster.defRosterNo;
                total = defOvr;
            }
            else
            {
                idx = Roster.maxRosterNo;
                total = maxOvr;
            }

            RefreshMoneyInfo();
            UIUtil.SetLabel(label_TeamName, userBase.TeamName);
            UIUtil.SetLabel(label_RosterPrice, Manage.Utility.GetMoneyText(Manage.Utility.GetRosterPrice(idx), false));
            label_Overall.GetComponent<UITweenNumber>().Set(total);
            // Overall is shown against a scale of 150, e.g. 120 fills 0.8 of the bar.
            sprite_Overall.fillAmount = total / 150f;

            TeamListData teamData = TeamListTBL.GetData(userBase.TeamID);
            if (teamData != null)
                UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(sprite_TeamLogo), teamData.teamLogo_Temp01);


            // Overall 등급 표시
            TeamOVRShowData ovr = TeamOVRShowTBL.GetData(total);
            if (ovr != null)
            {
                UIUtil.SetColor(label_Overall, ContentsColorTBL.GetColor(ovr.colorID));
                UIUtil.SetColor(sprite_Overall, ContentsColorTBL.GetColor(ovr.colorID));
                // Only the effect whose position matches the grade id (uID 2 lights index 1) is
                // active; an id outside the array turns all off.
                for (int i = 0; i < eff_TeamOverall.Length; i++)
                {
                    UIUtil.SetActive(eff_TeamOverall[i], ovr.uID == i + 1);
                }
            }
        }
    }
    public void SetEventInfo(BannerData2 data)
    {
        banner_Text = data;
        // The button shows only for a non-null, unexpired banner; otherwise the title and
        // description labels keep their previous text.
        UIUtil.SetActive(button_Event, banner_Text != null && !banner_Text.expireTimer.isExpire);
        if(banner_Text != null && !banner_Text.expireTimer.isExpire)
        {
            UIUtil.SetLabel(label_EventTitle, banner_Text.title);
            UIUtil.SetLabel(label_EventDesc, banner_Text.desc);
        }
    }
    public void SetMyClubInfo(Club.User clubUser, Club.ClubBase clubInfo)
    {
        if (clubUser == null)
        {
            // No club: the icon is blanked and narrowed instead of hidden, and the name label is
            // hidden.
            sprite_ClubIcon.spriteName = "-";
            sprite_ClubIcon.width = 2;                      // 2번은 여백옵션
            UIUtil.SetActive(label_ClubName, false);
            return;
        }

        if (sprite_ClubIcon != null)
        {
            // clubInfo is read here, so callers passing a club user must also pass its club.
            UIUtil.SetActive(label_ClubName, true);
            UIUtil.SetLabel(label_ClubName, clubInfo.clubName);
            Club.Utility.SetAuthImage(sprite_ClubIcon, clubUser.authLevel);
        }
    }
    public void RefreshMoneyInfo()
    {
        // Uses the signed-in user; the overload below takes any UserBase.
        RefreshMoneyInfo(Singleton<UserBase>.Inst);
    }

    public void RefreshMoneyInfo(UserBase userBase)
    {
        UIUtil.SetLabel(label_Gold, Manage.Utility.GetMoneyText(userBase.GetMoney(E_GAME_MONEY.eGM_POINT), false));
        UIUtil.SetLabel(label_Cash, Manage.Utility.GetMoneyText(userBase.GetMoney(E_GAME_MONEY.eGM_CASH), false));
    }
    public void SetMonthly(int monthlyid, int day)
    {
        ChargeMonthData mdata = ChargeMonthTBL.GetData(monthlyid);
        if (mdata != null)
        {
            // A day count of zero or less is shown as 1, e.g. day 0 gives "name: 1" followed by
            // the unit string.
            if(day <= 0)
                day = 1;

            sprite_Monthly.gameObject.SetActive(true);
            UIUtil.SetLabel(label_Monthly, string.Format("{0}: {1}{2}", Manage.Utility.GetString(mdata.itemName), day, Manage.Utility.GetString(936355)));
        }
        else
        {
            UIUtil.SetLabel(label_Monthly, string.Empty);
            sprite_Monthly.gameObject.SetActive(false);
        }
    }
    public void SetMonthly(List<MonthlyPassData> lstMonthlyData)
    {
        // Any non-empty list shows one generic string; the entries themselves are not read.
        if (lstMonthlyData != null && lstMonthlyData.Count > 0)
        {
            sprite_Monthly.gameObject.SetActive(true);
            UIUtil.SetLabel(label_Monthly, Manage.Utility.GetString(936455));
        }
        else
        {
            UIUtil.SetLabel(label_Monthly, string.Empty);
            sprite_Monthly.gameObject.SetActive(false);       
        }
    }

    public void SetPatchImage()
    {
        if(null != uiGameModeInfo)
        {
            // Init is empty, so this restarts the team art and intro animation; effects follow on
            // later UpdateUI calls.
            uiGameModeInfo.Init();
            uiGameModeInfo.Apply();
        }
    }
    public void SetNewUser(NewDailyData dailyData)
    {
        // A userCase outside these three states leaves the button and time label as they were.
        switch (dailyData.userCase)
        {
            case (int)NEWDAILY_STATE.NONE:
            {
                UIUtil.SetActive(btn_NewUser, false);
                UIUtil.SetActive(label_NewUserTime, false);
                break;
            }
            case (int)NEWDAILY_STATE.NEW:
            {
                UIUtil.SetActive(btn_NewUser, true);
                UIUtil.SetActive(label_NewUserTime, true);
                UIUtil.SetLabel(label_NewUser, 900915);
                UIUtil.SetLabel(label_NewUserTime, GetNewDailyRemainTime());
                break;
            }
            case (int)NEWDAILY_STATE.USE:
            {
                UIUtil.SetActive(btn_NewUser, true);
                UIUtil.SetActive(label_NewUserTime, true);
                UIUtil.SetLabel(label_NewUser, 900919);
                UIUtil.SetLabel(label_NewUserTime, GetNewDailyRemainTime());
                break;
            }
        }
    }

    public void SetStepMission(StepMissionDefineDate data)
    {
        // The button shows for any non-null data even if no prefab is found for its id.
        UIUtil.SetActive(btn_StepMission, data != null);
        if (data != null)
        {
            GameObject prefab = AppPrefeb.Utility.GetStepMissionPrefeb(data.nStepMissionID);
            if (prefab != null)
                UIUtil.GetPrefab(btn_StepMission.gameObject, prefab);
        }
    }

    public void SetSpacialShop(BannerSpacialData data)
    {
        bannerSpacialUI.ApplySpacialShop(data);
        // Repositions after the content changes so the grid lays out the new size;
        // RefreshSpacialShop runs this with null.
        bannerGrid.Reposition();
    }

    public void RefreshSpacialShop()
    {
        SetSpacialShop(null);
    }

    string GetNewDailyRemainTime()
    {
        // endDate is read as the remaining time; 1 day 5 h uses the days-and-hours string, 7 h 30
        // m uses the hours-and-minutes string.
        TimeSpan leftTime = Singleton<UserBase>.Inst.newDailyData.endDate;
        return (1 <= leftTime.Days) ?
            string.Format(Manage.Utility.GetString(936337), leftTime.Days, leftTime.Hours) : string.Format(Manage.Utility.GetString(936325), leftTime.Hours, leftTime.Minutes);
    }

    public void UpdateChannelConnect()
    {
        // iPhone hides the Google and achievement buttons; every other platform hides only
        // Facebook. Nothing here shows a button again.
        switch(UnityEngine.Application.platform)
        {
            case UnityEngine.RuntimePlatform.IPhonePlayer:
            {
                UIUtil.SetActive(btn_googleplay.gameObject, false);
                UIUtil.SetActive(btn_achievement.gameObject, false);
                break;
            }
            case UnityEngine.RuntimePlatform.Android:
            {
                UIUtil.SetActive(btn_faceBook.gameObject, false);
                break;
            }
            default:
            {
                UIUtil.SetActive(btn_faceBook.gameObject, false);
                break;
            }
        }
    }

    void SetRouletteOpenState()
    {
        // Only a table value of exactly 1 shows the roulette button and its notice mark.
        int isOpen = GameCommonTBL.GetData(GameCommonData.ROULETTE_ON_OFF);
        UIUtil.SetActive(button_Roulette, isOpen == 1 ? true : false);
        UIUtil.SetActive(go_RouletteNotiMark, isOpen == 1 ? true : false);
    }

    void SetMissionPackageOpenState()
    {
        int isOpen = GameCommonTBL.GetData(GameCommonData.SHOPDIRECT_ON_OFF);
        UIUtil.SetActive(button_MissionPackage, isOpen == 1 ? true : false);
    }

    public void OnClickClubBuff()
    {
        // The box opens right after the request is sent, without waiting for the reply.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_CLUB_BUFF_INFO();
        ClubBuffBoxUI.Open(ClubBuffBoxUI.Tap.Buff, ClubBuffBoxUI.FilterBuff.All, 0, ClubBuffBoxUI.Type.Show);
    }

    public void OnClickEventBanner()
    {
        BannerData2 temp = null;
        // Uses the manager's current text banner, not the one last given to SetEventInfo.
        if (Singleton<BannerManager>.Inst.GetTextBannerData(out temp))
        {
            temp.OnClickLink();
        }
    }

    public void UpdateUI()
    {
        // The nested effect prefabs appear only through this call, so it has to be called again
        // after the intro animation ends.
        if (null != uiGameModeInfo)
            uiGameModeInfo.RefreshAnimation();
    }

    public void SetContinueCheck(bool isActive)
    {
        UIUtil.SetActive(contCheckGroup, isActive);
    }
}
