/*
 * Shows a paged pitching-guide popup after a failed manual pitch and lets the player turn it off.
 * OnEnter drives it: entering ThrowWait decides whether the popup is owed (season data allows it,
 * the shown count is still below the limit, the game is single and manual, and the pitch release
 * failed) and draws the pages through Apply. Entering PitchAndSteal then shows the popup through
 * SetActive and counts one showing in GameSetting. Page state (curPage, prePage, maxPage) is
 * shared by the click handlers and SetPage, and setting prePage to 0 forces the next SetPage to
 * redraw. The on/off choice persists in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameFailTutorialUI : UIBase, Match.IGameStateUI
{
    #region UI Component
    [SerializeField]
    UIScrollView uiScrollView;

    [SerializeField]
    UIGrid uiGrid;

    [SerializeField]
    UIButtonEx button_Ok;                   // 확인 버튼

    [SerializeField]
    UIButton button_Left;

    [SerializeField]
    UIButton button_Right;

    [SerializeField]
    UILabel label_CurPage;                  // 현재 페이지

    [SerializeField]
    UILabel label_MaxPage;                  // 총 페이지

    [SerializeField]
    UILabel label_Text;                     // 안내 메세지

    [SerializeField]
    UILabel Label_NextActiveDesc;

    [SerializeField]
    UILabel label_Title;                     // 타이틀

    [SerializeField]
    UILabel label_Notice;                     // 문구

    [SerializeField]
    UISprite[] sprite_Page;                 // 페이지

    [SerializeField]
    UISprite sprite_Disable;                // 체크 버튼 스프라이트

    [SerializeField]
    UISprite[] sprite_Pitch;                // 안내 이미지 스프라이트[정면,측면]

    [SerializeField]
    GameObject[] eff_Pitching;              // 이펙트 
    #endregion

    #region Member Variable
    /// <summary>
    /// Creates the page-dot objects; it is made once in Init with room for maxPage items and is
    /// refilled by InitPool.
    /// </summary>
    GameObjectPool goPool;                          // 오브젝트 풀
    /// <summary>
    /// Set only from the season table in Init, so it stays false outside season mode and the
    /// ThrowWait check can never mark the popup as owed there.
    /// </summary>
    bool                isDisplay;                  // 표시 할 수 있는 상태 인가?

    /// <summary>
    /// Number of showings allowed before the popup stops appearing; the ThrowWait check needs
    /// GameSetting.failTutorialCount below it. It stays 0 outside season mode.
    /// </summary>
    int displayCount;                       // 표시해야 하는 최소 횟수


    #endregion

    #region Propertys
    Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    /// <summary>
    /// Set at ThrowWait when the popup is owed and cleared at PitchAndSteal once the showing is
    /// counted; SetActive reads it to decide visibility.
    /// </summary>
    bool isShow { get; set; }

    bool isInit { get; set; }

    int curPage { get; set; }

    /// <summary>
    /// Page last drawn by SetPage; 0 matches no real page, so setting it to 0 makes the next
    /// SetPage redraw even when curPage is unchanged.
    /// </summary>
    int prePage { get; set; }

    int maxPage { get; set; }

    /// <summary>
    /// Raw PlayerPrefs value behind isPitchingGuide; a missing key reads as 1, so the guide starts
    /// enabled.
    /// </summary>
    int pitchingGuideNo
    {
        get { return PlayerPrefs.GetInt("InGame_PitchingGuide", 1); }
        set { PlayerPrefs.SetInt("InGame_PitchingGuide", value); }
    }

    public bool isPitchingGuide
    {
        // Any positive stored value counts as enabled, and writing stores 1 or 0. Only
        // OnClickDisable changes it.
        get { return (0 < pitchingGuideNo ? true : false); }
        private set { pitchingGuideNo = (value ? 1 : 0); }
    }
    #endregion

    /// <summary>
    /// Runs its body once because of isInit. maxPage comes from the tutorial table, and the
    /// page-sprite array is replaced with one of that length before InitPool fills it, so any
    /// inspector-assigned entries are dropped.
    /// </summary>
    public override void Init()
    {
        if (isInit) return;

        base.Init();

        SetStaticUI();

        curPage = 1;
        prePage = 0;
        maxPage = TutorialPitchingGuideTBL.GetMaxCount();

        sprite_Page = new UISprite[maxPage];

        if (null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc("GamePlay/Item/PageUI")), maxPage, 1);
        }

        InitPool();

        // Only a season mode supplies the display rule, which is read for the current season
        // level.
        var gameMode = dataMgr.GetGameModeInfo<SeasonModeInfo>();
        if (null != gameMode)
        {
            SeasonPitchingGuideData data = SeasonPitchingGuideTBL.GetData(gameMode.seasonLevel);

            isDisplay = data.isDisplay;
            displayCount = data.displayCount;
        }

        isInit = true;
    }

    /// <summary>
    /// Puts paging back on the first page and marks nothing as drawn, so the next SetPage redraws
    /// page 1.
    /// </summary>
    public void Refresh()
    {
        curPage = 1;
        prePage = 0;
    }

    void SetStaticUI()
    {
        UIUtil.SetLabel(label_Title, 910346);       // 필드에서 공이 링크 밖으로..
        UIUtil.SetLabel(label_Notice, 910347);      // 왼쪽 방향키를..
        UIUtil.SetLabel(Label_NextActiveDesc, 910365);      // 해당 팝업은 한명의..

        if (button_Ok != null)
        {
            UIUtil.SetLabel(button_Ok.gameObject, "Label_Ok", 911154);      // 확인
        }
    }

    /// <summary>
    /// Empties the grid, then adds one pooled object per page and stores its sprite at the same
    /// index, so sprite_Page[i] is the dot for page i + 1. A page whose object or sprite is missing
    /// stays null and is skipped by SetPage.
    /// </summary>
    void InitPool()
    {
        ClearPool();

        if (null != goPool)
        {
            for (int i = 0; i < maxPage; ++i)
            {
                GameObject goPage = goPool.AddChild(this.uiGrid.gameObject);
                if (null != goPage)
                {
                    UISprite spPage = goPage.GetComponent<UISprite>();
                    if (null != spPage)
                    {
                        sprite_Page[i] = spPage;                    // 페이지 설정
                    }
                }
            }

            uiGrid.Reposition();
        }
    }

    void ClearPool()
    {
        if (goPool.Remove(this.uiGrid.gameObject))
        {
            this.uiGrid.repositionNow = true;
        }

        for (int i = 0; i < maxPage; ++i)
        {
            sprite_Page[i] = null;
        }
    }

    /// <summary>
    /// Calls Init first if needed, so OnEnter can reach it before any explicit setup. The toggle
    /// tint is Color_09 while the guide is enabled and Color_20 while it is disabled.
    /// </summary>
    public void Apply()
    {
        if (!isInit)
        {
            Init();
        }

        SetPage();
        UIUtil.SetColor(sprite_Disable, (isPitchingGuide ? CustomColor.Color_09 : CustomColor.Color_20));
    }

    /// <summary>
    /// At page 1 curPage stays where it is, and SetPage then returns early because nothing changed.
    /// </summary>
    public void OnClickLeft()
    {
        // 이전 페이지
        if (1 < curPage)
        {
            curPage--;
        }

        SetPage();
    }

    /// <summary>
    /// Stops at maxPage; for example, with 3 pages, a click on page 3 leaves curPage at 3 and
    /// SetPage draws nothing.
    /// </summary>
    public void OnClickRight()
    {
        // 다음 페이지
        if (maxPage > curPage)
        {
            curPage++;
        }

        SetPage();
    }

    /// <summary>
    /// Resets paging before hiding so that the next showing opens on page 1.
    /// </summary>
    public void OnClickOk()
    {
        // 초기하고
        Refresh();

        if (isActive)
        {
            // 안보이게
            SetActive(false);
        }
    }

    /// <summary>
    /// Flips the choice and stores it immediately. While the guide is off, SetActive keeps the
    /// popup hidden at PitchAndSteal and OnEnter stops counting showings.
    /// </summary>
    public void OnClickDisable()
    {
        isPitchingGuide = !isPitchingGuide;

        UIUtil.SetColor(sprite_Disable, (isPitchingGuide ? CustomColor.Color_09 : CustomColor.Color_20));
    }

    /// <summary>
    /// Redraws only when the page has changed since the last draw. Text, effect and picture come
    /// from the table row for curPage; if there is no row they are left as they were, but the
    /// counters and page dots are still updated.
    /// </summary>
    void SetPage()
    {
        if (curPage == prePage) return;

        TutorialPitchingGuideData tData = TutorialPitchingGuideTBL.GetData(curPage);

        prePage = curPage;
        if (null != tData)
        {
            UIUtil.SetLabel(label_Text, tData.stringID);        // 설명 메세지
            ActiveEffect(tData.tutorialType);                   // 타입에 맞는 이펙트 출력
            ActivePitchSprite(tData.tutorialType);              // 타입에 맞는 배경, 한글설명 출력
        }

        BoxCollider labelBox = label_Text.GetComponent<BoxCollider>();
        // Resized after the text is set so that the collider follows the label's new size.
        labelBox.size = label_Text.localSize;

        UIUtil.SetLabel(label_CurPage, curPage.ToString());     // 현재 페이지
        UIUtil.SetLabel(label_MaxPage, maxPage.ToString());     // 최대 페이지

        for (int i = 0; i < maxPage; ++i)
        {
            if (sprite_Page[i] != null)
            {
                // Example: on page 2 of 3, dot index 1 gets full alpha and dots 0 and 2 get half
                // alpha.
                sprite_Page[i].alpha = ((curPage - 1) == i ? 1.0f : 0.5f);      // 페이지 위치 표시
            }
        }

        // Returns the scroll view to its start position for the new text.
        uiScrollView.ResetPosition();
    }

    // 특정 타입의 이펙트만 출력
    void ActiveEffect(TutorialType type)
    {
        // The enum value is used as an index: only the effect at that index is turned on, and if
        // the value is past the end of the array every effect is off.
        bool active = false;
        for (int i = 0; i < eff_Pitching.Length; ++i)
        {
            active = false;
            if (i == (int)type)
            {
                active = true;
            }
            UIUtil.SetActive(eff_Pitching[i], active);
        }
    }

    // 특정 타입의 스프라이트만 출력
    void ActivePitchSprite(TutorialType type)
    {
        // Same index rule as ActiveEffect, applied to the guide pictures.
        bool active = false;
        for (int i = 0; i < sprite_Pitch.Length; ++i)
        {
            active = false;
            if (i == (int)type)
            {
                active = true;
            }
            UIUtil.SetActive(sprite_Pitch[i], active);
        }
    }

    #region IGameStateUI 인터페이스
    public void OnEnter(Match.StateType state)
    {
        // Visibility is set first, so on PitchAndSteal the popup appears through SetActive before
        // the counting step below clears isShow. Each showing while the guide is enabled adds one
        // to GameSetting.failTutorialCount.
        SetActive(state);

        switch (state)
        {
            case Match.StateType.PitchAndSteal:
                {
                    if (isShow && isPitchingGuide)
                    {
                        GameSetting.UpdateSetting(SettingType.FailTutorialCount, GameSetting.failTutorialCount + 1);
                        isShow = false;
                    }
                }
                break;

            case Match.StateType.ThrowWait:
                {
                    // 표시 가능 상태인가
                    isShow = false;
                    // Example: with displayCount 3 and the count already at 3, the check fails and
                    // the popup is no longer offered.
                    if (GameSetting.failTutorialCount < displayCount && isDisplay)
                    {
                        // 멀티, 싱글, 설정이 수동투구일 경우
                        if ((gameMgr.isSingleGame && gameMgr.isManualGame))
                        {
                            // 수동으로 입력한 투구일 경우만 처리
                            isShow = (gameMgr.gameInfo.pitchRelease == Match.PitchRelease.Fail ? true : false);
                            if (isShow)
                            {
                                Apply();
                            }
                        }
                    }

                }
                break;
        }
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    /// <summary>
    /// Only PitchAndSteal can make the popup visible, and only when it is owed and the guide is
    /// enabled; every other state hides it.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool active = false;
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
                if (isPitchingGuide)
                {
                    active = isShow;
                }
                else
                {
                    active = false;
                }
                break;
        }

        SetActive(active);

        // 보이지 않으면 페이지 값 초기화
        if (!active)
        {
            // Clearing prePage while hidden makes the next Apply redraw the page.
            prePage = 0;
        }
        else
        {
            Apply();
        }
    }
    #endregion
}
