/*
 * Lets the player pick one staff member who is eligible for training for a given slot, choose
 * which deck, skill or stats to protect, and see the resulting gold and cash cost and the expected
 * training time. Open activates the window, runs Init to wire the list, filter and sort callbacks
 * and register a shop-close refresh, then calls Apply to load the filtered staff list; the
 * caller's refresh callback is stored last. The selection lives in selStaffBase and protectData,
 * which the nested groups read. The card groups show the chosen card and NullGroup shows the
 * no-selection state. HeadGroup handles staff whose isSkill is true, and OtherGroup handles the
 * rest. OnOk hands the selection and protection to the training manager's slot entry, invokes the
 * refresh callback and closes.
 */
using Staff;
using System;
using System.Collections.Generic;
using System.Linq;
using Unit;
using UnityEngine;

/// <summary>
/// Serialized references are assigned in the Unity inspector; most uses check them for null, so a
/// missing group just skips its part of the display.
/// </summary>
public class StaffTrainingSettingBoxUI : UIBase
{
    [SerializeField]
    Unit.StringUIs unit_Strings;            //! 문자열
    [SerializeField]
    CardGroup item_FrontCard;               //! 앞면 카드(선택)
    [SerializeField]
    CardGroup item_BackCard;                //! 뒷면 카드(선택)
    [SerializeField]
    NullGroup item_NullGroup;               //! 선택시 카드 플롭
    [SerializeField]
    HeadGroup item_HeadGroup;               //! 스킬
    [SerializeField]
    OtherGroup item_OtherGroup;             //! 스텟
    [SerializeField]
    UILabelGx label_ExpectTime;             //! 예상 시간
    [SerializeField]
    StaffSmallCardListUI item_List;         //! 리스트 뭘매
    [SerializeField]
    StaffInvenFilterBoxUI item_FilterBox;   //! 필터 박스
    [SerializeField]
    StaffInvenSortBoxUI item_SortBox;       //! 정렬 박스
    [SerializeField]
    UIButton button_OK;                     //! OK버튼

    /// <summary>
    /// Slot index given to Apply and used by OnOk to look up the training manager's slot entry;
    /// Clear puts it back to 0.
    /// </summary>
    byte curSlotIndex = 0;
    /// <summary>
    /// Assigned by Open after Init and Apply, and invoked from OnOk before the window closes; a
    /// null value means no callback.
    /// </summary>
    Action onRefresh = null;                //! 새로고침 
    /// <summary>
    /// Null means no staff is picked; the cards, groups, timer label and the OK button's enabled
    /// state all branch on it.
    /// </summary>
    StaffBase selStaffBase = null;          //! 선택된 스탭
    /// <summary>
    /// Created in Init and passed by reference to HeadGroup and OtherGroup, which fill it from the
    /// toggles and stat buttons; Clear sets it to null, so Init must run again before any selection
    /// or shop refresh touches it.
    /// </summary>
    StaffProtectData protectData = null;    //! 보호 데이터

    /// <summary>
    /// Read by the Filtering and Sorting callbacks every time the list refreshes; ResetFilter
    /// restores None and Grade.
    /// </summary>
    Staff.FilterType selFilter = Staff.FilterType.None;   //! 선택된 필터
    Staff.SortType selSort;                               //! 선택된 정렬

    // manager
    StaffManager staffMgr { get { return Singleton<StaffManager>.Inst; } }
    /// <summary>
    /// Both manager properties resolve the singleton on each access instead of caching it.
    /// </summary>
    StaffTrainingManager trainingMgr { get { return Singleton<StaffTrainingManager>.Inst; } }

    /// <summary>
    /// True when the list has no card UIs, either because the collection is null or because its
    /// size is below 1; used to hide OK after filtering or sorting.
    /// </summary>
    bool isEmptyList { get { return item_List.lstCardUIs == null || item_List.lstCardUIs.size < 1; } }

    #region Base Method
    //===================================================================================
    /*!
        @brief  기본 초기화
    */
    public override void Init()
    {
        base.Init();

        // A fresh protection object per Init means protection choices from an earlier opening are
        // not carried into this one.
        protectData = new StaffProtectData();

        ApplyStrings();

        if (item_List != null)
        {
            // The title and empty-list text are given as string table ids.
            item_List.SetTitle(929528);                      // 타이틀 
            item_List.SetNullText(929529);                   // NullList 텍스트 

            // The list asks Filtering and Sorting which staff to show and in what order, using
            // selFilter and selSort, and reports a card click with the staff unique id.
            item_List.onFilter = Filtering;                  // 필터 이벤트 등록
            item_List.onSorting = Sorting;                   // 정렬 이벤트 등록
            item_List.onClickCard = OnClickStaff;            // 클릭 이벤트 등록
        }

        if (item_FilterBox != null)
        {
            // Both boxes share OnCloseBox, so closing either one hides both.
            item_FilterBox.Init();
            item_FilterBox.onFilterType = OnClickFilter;    // 필터박스 클릭 이벤트
            item_FilterBox.onCloseEvent = OnCloseBox;       // 박스 닫기 이벤트
        }

        if (item_SortBox != null)
        {
            item_SortBox.Init();
            item_SortBox.onSortType = OnClickSort;          // 정렬박스 클릭 이벤트
            item_SortBox.onCloseEvent = OnCloseBox;         // 박스 닫기 이벤트
        }

        // Registered under the key "StaffTraining" for Shop_Close; Clear and OnClose remove it
        // with the same key, so the three strings must match.
        RefreshUI.Register("StaffTraining", RefreshType.Shop_Close, RefreshUI_Shop, false);
    }

    //===================================================================================
    /*!
    @brief  기본 멤버 변수 초기화
    */
    public override void Clear()
    {
        curSlotIndex = 0;
        selStaffBase = null;
        // After this, Init must run before protectData is used again.
        protectData = null;

        RefreshUI.Remove("StaffTraining");

        base.Clear();
    }

    //===================================================================================
    /*!
        @brief  백버튼을 이용하여 창을 끌 때 호출
        @return true : 창을 끌수 있다, false : 창을 끌수 없다.
    */
    public override bool Shuts()
    {
        // The back button always closes the window, because this returns true after OnClose.
        OnClose();

        return true;
    }

    //===================================================================================
    /*!
        @brief  기본 데이터 초기화
        @param  슬롯 타입
    */
    public void Apply(byte slotIndex)
    {
        // The filter, sort and selection are reset before the cards, groups and timer are drawn,
        // so they all show their empty state for the new slot.
        curSlotIndex = slotIndex;

        ResetFilter();
        Reset();

        SetStaffCard();
        SetMainGroup();

        SetTimer();

        // 스탭 리스트
        List<StaffBase> lstStaff = staffMgr.GetStaffs();

        if (lstStaff != null)
        {
            // Keeps only staff for which IsAvailableTraining returns true; a null list from the
            // manager is passed on as null.
            lstStaff = Manage.Utility.Filter(lstStaff, Staff.Utility.IsAvailableTraining);
        }

        // ApplyList shows OK only for a non-empty list; ApplyButton then repeats the visibility
        // and enables the button only when a staff member is selected, which is never the case
        // right after Apply.
        ApplyList(lstStaff);
        ApplyButton(lstStaff != null && 0 < lstStaff.Count ? true : false);
    }

    //===================================================================================
    /*!
        @brief  초기화
    */
    public void Reset()
    {
        // Clears the selection and the head and stat toggles but leaves protectData alone; callers
        // that need a clean protection state call protectData.Reset themselves.
        selStaffBase = null;

        if (item_HeadGroup != null)
            item_HeadGroup.Reset();

        if (item_OtherGroup != null)
            item_OtherGroup.Reset();
    }

    public void ResetFilter()
    {
        selFilter = Staff.FilterType.None;
        selSort = Staff.SortType.Grade;
    }

    #endregion  // Base Method

    #region Private Method

    //===================================================================================
    /*!
        @brief  문자열 초기화
    */
    void ApplyStrings()
    {
        // Indices 0 to 11 of the string unit each receive a string id; indices 2, 3 and 4 share
        // the same id.
        Unit.StringUIs.SetLabel(unit_Strings, 0, 929519);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 929520);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 929523);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 929523);
        Unit.StringUIs.SetLabel(unit_Strings, 4, 929523);
        Unit.StringUIs.SetLabel(unit_Strings, 5, 929524);
        Unit.StringUIs.SetLabel(unit_Strings, 6, 929530);
        Unit.StringUIs.SetLabel(unit_Strings, 7, 929525);
        Unit.StringUIs.SetLabel(unit_Strings, 8, 929526);
        Unit.StringUIs.SetLabel(unit_Strings, 9, 929527);
        Unit.StringUIs.SetLabel(unit_Strings, 10, 929531);
        Unit.StringUIs.SetLabel(unit_Strings, 11, 929532);
    }

    //===================================================================================
    /*!
        @brief  스탭카드 표시
    */
    void SetStaffCard()
    {
        // Front and back cards get the same staff; a null staff makes each show its empty
        // placeholder instead of a card.
        if (item_FrontCard != null)
            item_FrontCard.Apply(selStaffBase);

        if (item_BackCard != null)
            item_BackCard.Apply(selStaffBase);
    }

    //===================================================================================
    /*!
        @brief  메인 구역 표시
    */
    void SetMainGroup()
    {
        // Exactly one group is visible: NullGroup when nothing is selected, HeadGroup for a
        // selected staff whose isSkill is true, and OtherGroup for a selected staff whose isSkill
        // is false.
        if (item_NullGroup != null)
            item_NullGroup.Apply(selStaffBase);

        if (item_HeadGroup != null)
            item_HeadGroup.Apply(selStaffBase, protectData);

        if (item_OtherGroup != null)
            item_OtherGroup.Apply(selStaffBase, protectData);
    }

    //===================================================================================
    /*!
        @brief  트레이닝 타이머 활성화
    */
    void SetTimer()
    {
        // Without a selection the label shows a fixed string id, and no table lookup is made.
        if (selStaffBase == null)
        {
            UIUtil.SetLabel(label_ExpectTime, 929533);
            return;
        }

        // The duration is looked up by the staff's position and kind; when no row exists, the
        // label keeps whatever text it had before.
        var data = StaffTrainingTBL.GetData(selStaffBase.position, selStaffBase.kind);
        if (data != null)
        {
            UIUtil.SetLabel(label_ExpectTime, Manage.Utility.ToTimeString(data.seconds));
        }
    }

    //===================================================================================
    /*!
        @brief  스탭 리스트
        @param  스탭 리스트 정보
    */
    void ApplyList(List<StaffBase> lst)
    {
        // OK is visible only when the list has at least one staff member.
        if (lst == null || lst.Count < 1)
            UIUtil.SetActive(button_OK, false);
        else
            UIUtil.SetActive(button_OK, true);

        if (item_List != null)
        {
            item_List.Apply(lst, true);
        }

    }

    //===================================================================================
    /*!
        @brief  오케이 버튼
        @param  활성화 / 비위활성화
    */
    void ApplyButton(bool bActive)
    {
        // Visibility follows bActive, but the button is clickable only when selStaffBase is set,
        // so a click on a card that FindCard cannot resolve leaves OK shown but disabled.
        if (button_OK == null)
            return;

        UIUtil.SetActive(button_OK, bActive);
        UIUtil.SetButtonEnable(button_OK, selStaffBase != null ? true : false);
    }

    //===================================================================================
    /*!
        @brief  선택 카드 아웃라인 적용
        @param  스탭 고유번호
    */
    void SetSelectCard(int uID)
    {
        // Only card UIs that currently exist are visited; each one gets the Dest selection mark
        // when its staff unique id equals uID and loses it otherwise, so at most the clicked
        // staff's cards stay marked.
        if (item_List == null || item_List.lstCardUIs == null)
            return;

        for (int i = 0; i < item_List.lstCardUIs.size; i++)
        {
            var card = item_List.lstCardUIs[i].GetComponent<StaffCardUI>();
            if (card != null)
            {
                card.SetSelected(card.staffBase.uniqueID == uID ? true : false, StaffCard.SelectType.Dest);
            }
        }
    }

    #endregion  // Private Method

    #region UI Method

    //===================================================================================
    /*!
    @brief  닫기
    */
    public void OnClose()
    {
        // The refresh registration is removed before hiding, so a later shop close no longer
        // redraws this hidden window.
        RefreshUI.Remove("StaffTraining");

        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    /*!
    @brief  취소 버튼 클릭
    */
    public void OnCancel()
    {
        OnClose();
    }

    //===================================================================================
    /*!
        @brief  OK버튼 눌림
    */
    public void OnOk()
    {
        // If the slot has no entry, nothing is saved and the window stays open.
        var item = trainingMgr.Get(curSlotIndex);
        if (item == null)
            return;

        // The slot entry receives the staff and the protection data before the refresh callback
        // runs, so the callback sees the updated slot.
        item.Apply(selStaffBase);
        item.protectData.Copy(protectData);

        if (onRefresh != null)
            onRefresh();

        OnClose();
    }

    //===================================================================================
    /*!
        @brief  스탭 카드 이벤트
        @param  스탭 카드 고유번호
    */
    public void OnClickStaff(int uID)
    {
        // Toggles, stat selections and protection are cleared before the new staff is resolved, so
        // choices made for the previous staff never carry over.
        Reset();
        protectData.Reset();

        // FindCard may return null; the following drawing steps then show the no-selection state.
        selStaffBase = staffMgr.FindCard(uID);
        SetSelectCard(uID);

        SetStaffCard();
        SetMainGroup();

        SetTimer();
        // Shows OK; ApplyButton still disables it if FindCard found nothing.
        ApplyButton(true);
    }

    //===================================================================================
    /*!
        @brief  데크 체크 변경
    */
    public void OnClickTeamDeck()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // paidConut counts the other protection already chosen: 1 when skill protection is on. If
        // IsProtectDeckOrSkill refuses deck protection with that count, the toggles are forced to
        // deck on and skill off, so only the deck stays protected; for example, with skill already
        // on and a refusal, the skill toggle is switched off.
        int paidConut = protectData != null && protectData.isSkill ? 1 : 0;

        if (!Staff.Utility.IsProtectDeckOrSkill(selStaffBase, StaffTrainingType.Deck, paidConut))
        {
            if (item_HeadGroup != null)
            {
                item_HeadGroup.toggle_Deck.Set(true, true);
                item_HeadGroup.toggle_Skill.Set(false, true);
            }
        }

        // protectData is always taken from the final toggle state, including any forced change
        // above, before the cost is recomputed.
        if (protectData != null)
        {
            protectData.SetProtectDeck(item_HeadGroup.isDeckCheck);
            protectData.SetProtectSkill(item_HeadGroup.isSkillCheck);
        }

        if (item_HeadGroup != null)
            item_HeadGroup.RefreshCost(selStaffBase, protectData);
    }

    //===================================================================================
    /*!
        @brief  스킬 체크 변경
    */
    public void OnClickSkill()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // This mirrors OnClickTeamDeck: an existing deck protection counts as 1, and a refusal
        // leaves skill on and deck off.
        int paidConut = protectData != null && protectData.isDeck ? 1 : 0;

        if (!Staff.Utility.IsProtectDeckOrSkill(selStaffBase, StaffTrainingType.Skill, paidConut))
        {
            if (item_HeadGroup != null)
            {
                item_HeadGroup.toggle_Skill.Set(true, true);
                item_HeadGroup.toggle_Deck.Set(false, true);
            }
        }

        if (protectData != null)
        {
            protectData.SetProtectDeck(item_HeadGroup.isDeckCheck);
            protectData.SetProtectSkill(item_HeadGroup.isSkillCheck);
        }

        if (item_HeadGroup != null)
            item_HeadGroup.RefreshCost(selStaffBase, protectData);
    }

    //===================================================================================
    /*!
        @brief  스텟 버튼 인덱스
    */
    public void OnClickStat_00()
    {
        // Button handlers for stat indices 0 to 11; each index selects an element of
        // OtherGroup.item_Stats.
        OnClickStat(0);
    }
    public void OnClickStat_01()
    {
        OnClickStat(1);
    }
    public void OnClickStat_02()
    {
        OnClickStat(2);
    }
    public void OnClickStat_03()
    {
        OnClickStat(3);
    }
    public void OnClickStat_04()
    {
        OnClickStat(4);
    }
    public void OnClickStat_05()
    {
        OnClickStat(5);
    }
    public void OnClickStat_06()
    {
        OnClickStat(6);
    }
    public void OnClickStat_07()
    {
        OnClickStat(7);
    }
    public void OnClickStat_08()
    {
        OnClickStat(8);
    }
    public void OnClickStat_09()
    {
        OnClickStat(9);
    }
    public void OnClickStat_10()
    {
        OnClickStat(10);
    }
    public void OnClickStat_11()
    {
        OnClickStat(11);
    }

    //===================================================================================
    /*!
        @brief  스텟 버튼 이벤트
        @param  인덱스
    */
    public void OnClickStat(int index)
    {
        // A stat click changes nothing when IsAvailableProtect refuses it. Otherwise the stat's
        // selection is flipped, written into protectData, and the cost and protected-count labels
        // are redrawn.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (item_OtherGroup != null)
        {
            if (!item_OtherGroup.IsAvailableProtect(selStaffBase, protectData, index))
                return;

            item_OtherGroup.SetStatSelect(index, ref protectData);
            item_OtherGroup.RefreshCost(selStaffBase, protectData);
            item_OtherGroup.RefreshStatCount(selStaffBase, protectData);
        }
    }

    //===================================================================================
    /*!
        @brief  오케이버튼 사운드 출력
    */
    public void OnClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    //===================================================================================
    /*!
    @brief  필터 박스 오픈
    */
    public void OnClickFilterBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // The box receives the current selFilter so it opens on the active choice.
        if (item_FilterBox != null)
            item_FilterBox.Apply(selFilter);
    }

    //===================================================================================
    /*!
    @brief  정렬 박스 오픈
    */
    public void OnClickSortBoxOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (item_SortBox != null)
            item_SortBox.Apply(selSort);
    }

    //===================================================================================
    /*!
    @brief  열린 박스 닫기 버튼 클릭
    */
    public void OnCloseBox()
    {
        // Both boxes are hidden whichever one was open.
        UIUtil.SetActive(item_FilterBox, false);
        UIUtil.SetActive(item_SortBox, false);
    }

    //===================================================================================
    /*!
    @brief  필터 타입 버튼 클릭
    @param  필터 타입
    */
    public void OnClickFilter(Staff.FilterType type)
    {
        // The selection is stored before Refresh because the list calls Filtering during the
        // refresh; afterwards OK is hidden if the filter left no cards, but the selected staff is
        // kept.
        selFilter = type;

        if (item_List != null)
        {
            item_List.Refresh();

            UIUtil.SetActive(button_OK, !isEmptyList);
            
        }
        
    }
    //===================================================================================
    /*!
    @brief  정렬 타입 버튼 클릭
    @param  정렬 타입
    */
    public void OnClickSort(Staff.SortType type)
    {
        // Stored before Refresh so that Sorting sees the new order type; OK visibility again
        // follows whether any cards remain.
        selSort = type;

        if (item_List != null)
        {
            item_List.Refresh();

            UIUtil.SetActive(button_OK, !isEmptyList);
        }
    }

    //===================================================================================
    /*!
        @brief  필터
        @param  체크할 스탭 카드
    */
    bool Filtering (StaffBase staffBase)
    {
        // Returns true for staff that pass selFilter; the list calls this once for each candidate.
        return Staff.Utility.Filtering(this.selFilter, staffBase);
    }

    //===================================================================================
    /*!
        @brief  정렬
        @param  왼쪽 스탭
        @param  오른쪽 스탭
    */
    int Sorting(StaffBase lsb, StaffBase rsb)
    {
        return Staff.Utility.Sorting(this.selSort, lsb, rsb, true);
    }

    //===================================================================================
    /*!
        @brief  상점 닫기 했을 때 호출
    */
    void RefreshUI_Shop()
    {
        // This repeats Apply's steps but also clears protectData and keeps curSlotIndex, then
        // re-reads the staff list so the window matches what the manager holds after the shop
        // closes.
        Reset();
        ResetFilter();
        protectData.Reset();

        selStaffBase = null;

        SetStaffCard();
        SetMainGroup();

        SetTimer();
        // 스탭 리스트
        List<StaffBase> lstStaff = staffMgr.GetStaffs();

        if (lstStaff != null)
        {
            lstStaff = Manage.Utility.Filter(lstStaff, Staff.Utility.IsAvailableTraining);
        }

        ApplyList(lstStaff);
        ApplyButton(lstStaff != null && 0 < lstStaff.Count ? true : false);
    }
    #endregion  // UI Method

    #region Static Method
    //===================================================================================
    /*!
        @brief  스탭 트레이닝 창 열기
        @param  슬롯 타입
        @param  새로고침
    */
    static public StaffTrainingSettingBoxUI Open(byte slotIndex, Action onRefresh)
    {
        // Activates the window by its UI id and resource path; when that yields null, nothing is
        // initialized and null is returned.
        var ui = MainUI.ActiveUI<StaffTrainingSettingBoxUI>(UI.StaffTrainingSettingBoxUI, new UIResc("TeamManage/StaffTrainingSettingBoxUI"));
        if (null != ui)
        {
            // Init runs on every Open, so the refresh key is registered again and fresh protection
            // data exists before Apply fills the window.
            ui.Init();
            ui.Apply(slotIndex);

            ui.onRefresh = onRefresh;
        }

        return ui;
    }

    //===================================================================================
        /*!
        @brief  스탭 트레이닝 창 닫기
    */
    static public void Close()
    {
        // Looks up an already active window only; if none exists, nothing happens.
        var ui = MainUI.GetUI<StaffTrainingSettingBoxUI>(UI.StaffTrainingSettingBoxUI);
        if (null != ui)
            ui.OnClose();
    }
    #endregion  // Static Method

    #region  Nested
    /// <summary>
    /// Toggles between an empty placeholder and a root object that holds one staff card created
    /// from a prefab.
    /// </summary>
    [Serializable]
    public class CardGroup
    {
        public GameObject go_Empty;             //! 선택된 프리팹이 없을 경우
        public GameObject go_Root;              //! 선택된 프리팹 부모 오브젝트
        public GameObject go_Prefab;            //! 선택된 프리팹

        [HideInInspector]
        public StaffCardUI item_Card;           //! 선택된 프리팹

        public void Apply(StaffBase staffBase)
        {
            if (staffBase == null)
            {
                UIUtil.SetActive(go_Empty, true);
                UIUtil.SetActive(go_Root, false);
            }
            else
            {
                UIUtil.SetActive(go_Empty, false);
                UIUtil.SetActive(go_Root, true);

                // The card instance is created under go_Root the first time a staff member is
                // shown and is reused afterwards.
                if (item_Card == null)
                    item_Card = UIUtil.GetPrefab<StaffCardUI>(go_Root, go_Prefab);

                if (item_Card != null)
                    item_Card.Apply(staffBase);
            }
        }
    }

    //========================================================================================================
    [Serializable]
    public class NullGroup
    {
        /// <summary>
        /// Shown only while no staff is selected, with both costs displayed as zero.
        /// </summary>
        public GameObject root;                     // 루트
        public CostGroup item_Cost;                 // 비용 그룹

        public void Apply(StaffBase staffBase)
        {
            if (staffBase != null)
            {
                SetActive(false);
            }
            else
            {
                SetActive(true);

                RefreshCost();
            }
        }

        //===================================================================================
        /*!
            @brief  비용 재계산
        */
        public void RefreshCost()
        {
            if (item_Cost != null)
                item_Cost.SetCost(0, 0);
        }

        //===================================================================================
        /*!
            @brief  활성화 세팅
            @param  활성화 유무
        */
        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }
    }

    //========================================================================================================
    [Serializable]
    public class HeadGroup
    {
        public GameObject root;             //! 메인 영역 루트
        public UIToggleGx toggle_Deck;      //! 덱 토글
        public UIToggleGx toggle_Skill;     //! 스킬 토글
        public UILabelGx label_DeckName;    //! 덱 이름
        public StaffSkillUI[] item_Skills;  //! 스킬 아이콘 배열
        public CostGroup item_Cost;         //! 비용 그룹

        /// <summary>
        /// Each property reads false when its toggle is not assigned.
        /// </summary>
        public bool isDeckCheck { get { return toggle_Deck != null ? toggle_Deck.value : false; } }
        public bool isSkillCheck { get { return toggle_Skill != null ? toggle_Skill.value : false; } }

        //===================================================================================
        /*!
            @brief  적용
            @param  스탭 정보
            @param  보호 정보
        */
        public void Apply(StaffBase sBase, StaffProtectData pData)
        {
            // The toggles are reset first, so a newly shown staff starts with neither deck nor
            // skill checked; the group is hidden when there is no staff or the staff's isSkill is
            // false.
            Reset();

            if (sBase == null || !sBase.isSkill)
            {
                SetActive(false);
            }
            else
            {
                SetActive(true);

                SetDeck(sBase);
                SetSkill(sBase);

                RefreshCost(sBase, pData);
            }
        }

        //===================================================================================
        /*!
            @brief  갱신
        */
        public void Refresh()
        {
        }

        #region Private Method
        //===================================================================================
        /*!
            @brief  덱 텍스트 셋팅
            @param  스탭 베이스
        */
        void SetDeck(StaffBase sBase)
        {
            if (sBase == null)
                return;

            if (label_DeckName == null)
                return;

            string name = null;

            // Deck text is built only when enchantDeck exists with a UID above 0; its min and max
            // effect range, stat name and value fill format id 929516, and otherwise the fallback
            // string id 929517 is shown.
            if (sBase.enchantDeck != null && 0 < sBase.enchantDeck.UID)
            {
                int min = sBase.enchantDeck.minEffectRange;
                int max = sBase.enchantDeck.maxEffectRange;
                string stat = Manage.Utility.GetAddStatName(sBase.enchantDeck.type);
                int value = sBase.enchantDeck.value;

                name = Manage.Utility.GetStringFormat(929516, min, max, stat, value);
            }

            UIUtil.SetLabel(label_DeckName, string.IsNullOrEmpty(name) ? Manage.Utility.GetString(929517) : name);
        }

        //===================================================================================
        /*!
            @brief  스킬 텍스트 셋팅
            @param  스탭 베이스
        */
        void SetSkill(StaffBase sBase)
        {
            if (sBase == null)
                return;

            // Skill icon i shows the skill in slot i from sBase.skill.FindToSlot, so the number of
            // slots shown equals the length of item_Skills.
            for (int i = 0; i < item_Skills.Length; i++)
                item_Skills[i].Apply(sBase.skill.FindToSlot(i), true, false);
        }
        #endregion
        //===================================================================================
        /*!
            @brief  비용 재계산
            @param  스탭 정보
            @param  보호 정보
        */
        public void RefreshCost(StaffBase sBase, StaffProtectData pData)
        {
            // Gold and cash come from CalcTrainingCost using the staff and current protection;
            // OtherGroup uses the same calculation.
            int gold = 0, cash = 0;
            Staff.Utility.CalcTrainingCost(sBase, pData, out gold, out cash);

            if (item_Cost != null)
                item_Cost.SetCost(gold, cash);
        }

        //===================================================================================
        /*!
            @brief  활성화 세팅
            @param  활성화 유무
        */
        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }

        //===================================================================================
        /*!
            @brief  초기화
        */
        public void Reset()
        {
            // Both toggles are turned off; Apply and the window's Reset rely on this for a clean
            // start.
            if (toggle_Deck != null)
                toggle_Deck.Set(false, true);

            if (toggle_Skill != null)
                toggle_Skill.Set(false, true);
        }
    }

    //========================================================================================================
    [Serializable]
    public class OtherGroup
    {
        public GameObject root;             //! 메인 그룹 루트
        public StatItem[] item_Stats;       //! 스텟 타입 별
        public CostGroup item_Cost;         //! 비용 그룹

        public UILabel label_StatCount;     //! 보호 스텟 횟수

        //===================================================================================
        /*!
        @brief  적용
        @param  스탭 정보
        @param  보호 정보
        */
        public void Apply(StaffBase sBase, StaffProtectData pData)
        {
            // Shown only for a selected staff whose isSkill is false, the opposite of HeadGroup.
            if (sBase == null || sBase.isSkill)
            {
                SetActive(false);
            }
            else
            {
                SetActive(true);

                ApplyStat(sBase);
                RefreshStatCount(sBase, pData);
                RefreshCost(sBase, pData);
            }
        }

        //===================================================================================
        /*!
            @brief  초기화
        */
        public void Reset()
        {
            // Clears every stat's selection mark; protectData is not touched here.
            for(int i = 0; i < item_Stats.Length; i++)
            {
                item_Stats[i].Reset();
            }
        }

        //===================================================================================
        /*!
            @brief  활성화 셋
            @param  활성화 여부
        */
        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }

        //===================================================================================
        /*!
            @brief  선칙된 스텟
            @param  스탭 메이스터 정보
            @param  보호 정보
        */
        public void RefreshStatCount(StaffBase sBase, StaffProtectData pData)
        {
            if (label_StatCount != null)
            {
                // The maximum comes from the protect table row for the staff's position, the Stat
                // training type and its statCount, and is 0 when no row exists; for example, 1
                // protected of 2 allowed fills format 929521 with 1 and 2. Both sBase and pData
                // must be non-null whenever the label is assigned.
                var reqData = StaffTrainingProtectTBL.GetData(sBase.position, StaffTrainingType.Stat, sBase.statCount);
                
                int current = pData.protectedStatCount;
                int max = reqData != null ? reqData.protectCount : 0;

                UIUtil.SetLabel(label_StatCount, Manage.Utility.GetStringFormat(929521, current, max));
            }
        }

        //===================================================================================
        /*!
            @brief  스탭 스텟 적용
            @param  스탭 메이스터 데이터
        */
        public void ApplyStat(StaffBase sBase)
        {
            // Each stat item first shows its values, then is made clickable only when the staff's
            // value for that stat is above 0; a value of 0 disables its collider.
            for (int i = 0; i < item_Stats.Length; i++)
            {
                item_Stats[i].Apply(sBase);

                int statValue = item_Stats[i].unit_Stat.GetStatValue(sBase);
                item_Stats[i].SetEnable(0 < statValue ? true : false);
            }
        }

        //===================================================================================
        /*!
            @brief  스텟 선택
            @param  선택된 스텟 인덱스
            @param  보호 정보
        */
        public void SetStatSelect(int index, ref StaffProtectData pData)
        {
            // Flips the selection of one stat and records the new state under its mapped stat
            // type; pData is passed by ref, but only its contents are changed.
            if (item_Stats != null && index < item_Stats.Length)
            {
                item_Stats[index].SetSelect( !item_Stats[index].isSelect);
                pData.SetProtectStat(item_Stats[index].statType, item_Stats[index].isSelect);
            }
        }

        //===================================================================================
        /*!
            @brief  비용 재계산
            @param  스탭 정보
            @param  보호 정보
        */
        public void RefreshCost(StaffBase sBase, StaffProtectData pData)
        {
            int gold = 0, cash = 0;
            Staff.Utility.CalcTrainingCost(sBase, pData, out gold, out cash);

            if (item_Cost != null)
                item_Cost.SetCost(gold, cash);
        }

        //===================================================================================
        /*!
            @brief  선택할 수 있는지 확인 함수
            @param  스탭 베이스 정보
            @param  스탭 보호 데이터 정보
            @param  스탭 선택된 스텟 인덱스
        */
        public bool IsAvailableProtect(StaffBase sBase, StaffProtectData pData, int index)
        {
            //! 선택한 보호 횟수
            int protectedStatCount = pData.protectedStatCount;

            //! 현재 선수이 선택되지 않았다면 보호횟수는 추가
            if (!item_Stats[index].isSelect)
                protectedStatCount += 1;

            // An unselected stat adds one to the count before the check: with 2 already protected,
            // clicking a new stat asks IsProtectStat about 3, while clicking a selected one asks
            // about 2.
            return Staff.Utility.IsProtectStat(sBase, protectedStatCount);
        }
    }

    //========================================================================================================
    [Serializable]
    public class StatItem
    {
        /// <summary>
        /// One stat row: a selection sprite, a collider that makes it clickable, and a stat unit
        /// holding its name and value labels.
        /// </summary>
        public UISpriteGx sprite_Select;            //! 보호 될 스텟 보유
        public BoxCollider collider;                //! 보유하고 있을 시 스텟
        public Unit.StaffStat unit_Stat;            //! 스텟 유닛

        /// <summary>
        /// Recomputed from unit_Stat on each read.
        /// </summary>
        public PlayerAddStat statType { get { return GetStatType(); } }

        public bool isSelect { get; private set; }

        public void Apply(StaffBase sb)
        {
            unit_Stat.Apply(sb);
            SetColor();
        }

        public void Reset()
        {
            SetSelect(false);
        }

        /// <summary>
        /// Updates the flag, the selection sprite and the label colours together, then returns the
        /// new flag.
        /// </summary>
        public bool SetSelect(bool bSelect)
        {
            isSelect = bSelect;

            UIUtil.SetActive(sprite_Select, isSelect);

            SetColor();

            return isSelect;
        }

        public void SetColor()
        {
            // Colour table index 20 is used while the stat is selected and 10 otherwise, for both
            // the name and value labels.
            var index = isSelect ? 20 : 10;

            UIUtil.SetColor(unit_Stat.label_StatName, ContentsColorTBL.GetColor(index));
            UIUtil.SetColor(unit_Stat.label_StatValue, ContentsColorTBL.GetColor(index));
        }

        public void SetEnable(bool bEnable)
        {
            if (collider != null)
            {
                collider.enabled = bEnable;

                // Colour index 10 is used when the stat is enabled and 4 when it is disabled;
                // nothing changes when no collider is assigned.
                var index = bEnable ? 10 : 4;

                UIUtil.SetColor(unit_Stat.label_StatName, ContentsColorTBL.GetColor(index));
                UIUtil.SetColor(unit_Stat.label_StatValue, ContentsColorTBL.GetColor(index));
            }
        }

        PlayerAddStat GetStatType ()
        {
            // Maps each unit stat to the PlayerAddStat entry used by the protection data;
            // B_Contact maps to B_LContact, and any stat not listed yields Max.
            switch(unit_Stat.statType)
            {
                case UnitEnum.PlayerStat.P_Power: return PlayerAddStat.P_Power;
                case UnitEnum.PlayerStat.P_Control: return PlayerAddStat.P_Control;
                case UnitEnum.PlayerStat.P_Movement: return PlayerAddStat.P_Movement;
                case UnitEnum.PlayerStat.P_Speed: return PlayerAddStat.P_Speed;
                case UnitEnum.PlayerStat.P_Spirits: return PlayerAddStat.P_Spirits;
                case UnitEnum.PlayerStat.P_Recovery: return PlayerAddStat.P_Recovery;
                case UnitEnum.PlayerStat.B_RContact: return PlayerAddStat.B_RContact;
                case UnitEnum.PlayerStat.B_LContact: return PlayerAddStat.B_LContact;
                case UnitEnum.PlayerStat.B_Power: return PlayerAddStat.B_Power;
                case UnitEnum.PlayerStat.B_Eye: return PlayerAddStat.B_Eye;
                case UnitEnum.PlayerStat.B_Speed: return PlayerAddStat.B_Speed;
                case UnitEnum.PlayerStat.B_Defense: return PlayerAddStat.B_Defense;
                case UnitEnum.PlayerStat.B_Throw: return PlayerAddStat.B_Throw;
                case UnitEnum.PlayerStat.B_Contact: return PlayerAddStat.B_LContact;
                default: return PlayerAddStat.Max;
            }
        }
    }

    //========================================================================================================
    [Serializable]
    public class CostGroup
    {
        public UILabelGx label_Gold;            //! 골드 비용
        public UILabelGx label_Cash;            //! 캐쉬 비용

        /// <summary>
        /// Each amount is formatted with GetMoneyText and written only to the labels that are
        /// assigned.
        /// </summary>
        public void SetCost(int gold, int cash)
        {
            if (label_Gold != null)
            {
                UIUtil.SetLabel(label_Gold, Manage.Utility.GetMoneyText(gold, false));
            }

            if (label_Cash != null)
            {
                UIUtil.SetLabel(label_Cash, Manage.Utility.GetMoneyText(cash, false));
            }
        }
    }

    //========================================================================================================
    [Serializable]
    public class ListGroup
    {
    }
    #endregion
}
