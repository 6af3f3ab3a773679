/*
 * Drives the draft pick step screen. Apply stores the SetInfo and hands it to four serializable
 * sub-panels: token gauges, waiting or ready state, nomination list and item counts. Button
 * handlers play a sound and forward to public callbacks. The play-draft button opens
 * PlayerDraftNominationResultBoxUI with the stored SetInfo and routes its confirmation back to
 * onPlayDraft. As an IState, Enter shows the screen and raises onEnterEvent, Execute reapplies the
 * stored SetInfo to the token and wait panels so their countdowns follow the time values, and Exit
 * hides the screen.
 */
using UnityEngine;
using System;

//1계약 ui
public class PlayerDraftPickStepUI : UIBase, IState, IPlayerDraftRefresh
{
    #region SerializeField
    /// <summary>
    /// Daily token gauge, remaining token gauge, exchange button and next-token countdown, all
    /// filled from setInfo.tokenInfo.
    /// </summary>
    [Serializable]
    public class TokenInfoUI
    {
        [SerializeField]
        GameObject dailyActiveGroup;
        [SerializeField]
        GameObject dailyResetGroup;
        [SerializeField]
        UILabel label_ResetTime;
        [SerializeField]
        UILabel label_DailyDesc;
        [SerializeField]
        UILabel label_DailyValue;
        [SerializeField]
        UISlider slider_DailyGauge;
        [SerializeField]
        UILabel label_RemainDesc;
        [SerializeField]
        UILabel label_RemainValue;
        [SerializeField]
        UISlider slider_RemainGauge;
        [SerializeField]
        UIButton button_DailyAdd;
        [SerializeField]
        UIButton button_TakeNomination;
        [SerializeField]
        UILabel label_TakeNomimation;

        public void Init()
        {
            SetStaticUI();
        }

        /// <summary>
        /// The first three setters read tokenInfo without a null check, so Apply needs a non-null
        /// tokenInfo; only SetResetTime checks for null.
        /// </summary>
        public void Apply(PlayerDraft.SetInfo setInfo)
        {
            SetDailyInfo(setInfo.tokenInfo);
            SetRemainInfo(setInfo.tokenInfo);
            SetTakeNomination(setInfo.tokenInfo);
            SetResetTime(setInfo.tokenInfo);
        }
        //일일계약 갯수
        void SetDailyInfo(PlayerDraftTokenInfo tokenInfo)
        {
            // Shows daily tokens over the daily maximum, e.g. "3 / 5", and the gauge then gets 3 /
            // 5 = 0.6.
            UIUtil.SetLabel(label_DailyValue, string.Format("{0} / {1}", tokenInfo.dailyToken, tokenInfo.dailyMax));
            // Float division: a dailyMax of 0 gives Infinity or NaN instead of throwing an
            // exception.
            float dailyTokenRate = (float)tokenInfo.dailyToken / (float)tokenInfo.dailyMax;

            if (null != slider_DailyGauge)
            {
                this.slider_DailyGauge.value = dailyTokenRate;
            }
        }

        //계약권 다 쓸 때 까지 남은거
        void SetRemainInfo(PlayerDraftTokenInfo tokenInfo)
        {
            // The count turns ToonBlue once remainToken reaches remainMax; below that it is
            // TextYellow.
            int color = tokenInfo.remainMax <= tokenInfo.remainToken ? ContentsColorTBL.eType.ToonBlue : ContentsColorTBL.eType.TextYellow;

            // NGUI color markup wraps only the count in [hex]...[-], e.g. remainToken 2 of 10
            // shows a yellow 2 followed by "/ 10".
            UIUtil.SetLabel(label_RemainValue, string.Format("[{0}]{1}[-] / {2}", ContentsColorTBL.GetHaxColor(color), tokenInfo.remainToken, tokenInfo.remainMax));
            // The ratio is 1 when remainToken equals remainMax and exceeds 1 above it.
            float remainTokenRate = (float)tokenInfo.remainToken / (float)tokenInfo.remainMax;

            if (null != slider_RemainGauge)
            {
                this.slider_RemainGauge.value = remainTokenRate;
            }
        }

        void SetResetTime(PlayerDraftTokenInfo tokenInfo)
        {
            if (null != tokenInfo)
            {
                // The active group shows once the wait has expired; otherwise the reset group
                // shows the countdown.
                UIUtil.SetActive(this.dailyActiveGroup, tokenInfo.waitTokenTime.isExpire);
                UIUtil.SetActive(this.dailyResetGroup, !tokenInfo.waitTokenTime.isExpire);

                if (!tokenInfo.waitTokenTime.isExpire)
                {
                    UIUtil.SetLabel(this.label_ResetTime, Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934072, GetExpireTime(tokenInfo)));
                }
            }
        }

        //일일계약권 다음 생성 시간
        string GetExpireTime(PlayerDraftTokenInfo tokenInfo)
        {
            // Uses the two largest units, starting at the first nonzero one, each pair followed by
            // the closing word: days and hours, else hours and minutes, else minutes and seconds,
            // else seconds alone. For example, 0 days, 2 hours and 15 minutes give the hours and
            // minutes texts. Returns empty when the wait has expired or all units are zero.
            if (!tokenInfo.waitTokenTime.isExpire) //시간 아직 안됬으면..
            {
                if (0 < tokenInfo.waitTokenTime.days)
                {
                    var strDays = Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934001, tokenInfo.waitTokenTime.days);
                    var strHours = Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934002, tokenInfo.waitTokenTime.hours);
                    var endWord = Manage.Utility.GetString(GameTextManager.messageIdPlayerDraft.mid_934005);

                    return string.Format("{0} {1} {2}", strDays, strHours, endWord);
                }
                else
                {
                    if (0 < tokenInfo.waitTokenTime.hours)
                    {
                        var strHours = Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934002, tokenInfo.waitTokenTime.hours);
                        var strMins = Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934003, tokenInfo.waitTokenTime.minutes);
                        var endWord = Manage.Utility.GetString(GameTextManager.messageIdPlayerDraft.mid_934005);

                        return string.Format("{0} {1} {2}", strHours, strMins, endWord);
                    }
                    else
                    {
                        if (0 < tokenInfo.waitTokenTime.minutes)
                        {
                            var strMins = Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934003, tokenInfo.waitTokenTime.minutes);
                            var strSecs = Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934004, tokenInfo.waitTokenTime.seconds);
                            var endWord = Manage.Utility.GetString(GameTextManager.messageIdPlayerDraft.mid_934005);

                            return string.Format("{0} {1} {2}", strMins, strSecs, endWord);
                        }
                        else
                        {
                            if (0 < tokenInfo.waitTokenTime.seconds)
                            {
                                var strSecs = Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934004, tokenInfo.waitTokenTime.seconds);
                                var endWord = Manage.Utility.GetString(GameTextManager.messageIdPlayerDraft.mid_934005);
                                return string.Format("{0} {1}", strSecs, endWord);
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }

        void SetDailyAdd()
        {
            UIUtil.SetButton(this.button_DailyAdd, false);
        }

        void SetTakeNomination(PlayerDraftTokenInfo tokenInfo)
        {
            // The exchange button is enabled only when tokenInfo.isTakeNomination is true.
            UIUtil.SetButton(this.button_TakeNomination, tokenInfo.isTakeNomination);
        }

        void SetStaticUI()
        {
            UIUtil.SetLabel(this.label_DailyDesc, GameTextManager.messageIdPlayerDraft.mid_934011);
            UIUtil.SetLabel(this.label_RemainDesc, GameTextManager.messageIdPlayerDraft.mid_934012);
            UIUtil.SetLabel(this.label_TakeNomimation, GameTextManager.messageIdPlayerDraft.mid_934013);
        }
    }

    //진행중(대기중), 뽑기가능
    [Serializable]
    public class DraftOnPlayUI
    {
        [SerializeField]
        UILabel label_NominationInfo;

        /// <summary>
        /// Shown while the draft cannot be played yet, together with the time left in progress
        /// mode.
        /// </summary>
        [SerializeField]
        GameObject rootWait;
        [SerializeField]
        UILabel label_WaitDraftName;
        [SerializeField]
        UILabel label_WaitExpireTime;

        /// <summary>
        /// Shown in place of rootWait when IsDraftPlay holds.
        /// </summary>
        [SerializeField]
        GameObject rootDraft;
        [SerializeField]
        UIButton button_DraftOnPlay;
        [SerializeField]
        UILabel label_PlayDraftName;

        public void Init()
        {
            SetStaticUI();
        }

        public void Apply(PlayerDraft.SetInfo setInfo)
        {
            SetNominationInfo(setInfo);
            SetDraft(setInfo);
            SetExpireTime(setInfo);
        }

        void SetNominationInfo(PlayerDraft.SetInfo setInfo)
        {
            // Shows the last finished pick: nextPickSlotNo 4 displays 3, and 0 stays 0, out of
            // lstDrafts.count.
            var time = setInfo.nextPickSlotNo > 0 ? setInfo.nextPickSlotNo - 1 : 0; //지난 1회차
            UIUtil.SetLabel(label_NominationInfo, Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934022, time, setInfo.lstDrafts.count));
        }

        void SetExpireTime(PlayerDraft.SetInfo setInfo)
        {
            // The wait label is written only in progress mode, otherwise it keeps its last text;
            // the units are chosen from draftMgr.endTime in the same order as GetExpireTime.
            if (setInfo.isProgressMode) //진행 중.
            {
                if (0 < setInfo.draftMgr.endTime.days)
                {
                    UIUtil.SetLabel(this.label_WaitExpireTime,
                         string.Format("{0} {1} {2}",
                         Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934001, setInfo.draftMgr.endTime.days),
                         Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934002, setInfo.draftMgr.endTime.hours),
                         Manage.Utility.GetString(GameTextManager.messageIdPlayerDraft.mid_934005)));
                }
                else
                {
                    if (0 < setInfo.draftMgr.endTime.hours)
                    {
                        UIUtil.SetLabel(this.label_WaitExpireTime,
                             string.Format("{0} {1} {2}",
                             Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934002, setInfo.draftMgr.endTime.hours),
                             Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934003, setInfo.draftMgr.endTime.minutes),
                             Manage.Utility.GetString(GameTextManager.messageIdPlayerDraft.mid_934005)));
                    }
                    else
                    {
                        if (0 < setInfo.draftMgr.endTime.minutes)
                        {
                            UIUtil.SetLabel(this.label_WaitExpireTime,
                                 string.Format("{0} {1} {2}",
                                 Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934003, setInfo.draftMgr.endTime.minutes),
                                 Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934004, setInfo.draftMgr.endTime.seconds),
                                 Manage.Utility.GetString(GameTextManager.messageIdPlayerDraft.mid_934005)));
                        }
                        else
                        {
                            if (0 < setInfo.draftMgr.endTime.seconds)
                            {
                                UIUtil.SetLabel(this.label_WaitExpireTime,
                                     string.Format("{0} {1}",
                                     Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934004, setInfo.draftMgr.endTime.seconds),
                                     Manage.Utility.GetString(GameTextManager.messageIdPlayerDraft.mid_934005)));
                            }
                        }
                    }
                }
            }
        }

        void SetActiveDraftPlay(bool active)
        {
            UIUtil.SetActive(this.rootWait, !active);
            UIUtil.SetActive(this.rootDraft, active);
        }

        void SetDraft(PlayerDraft.SetInfo setInfo)
        {
            bool active = IsDraftPlay(setInfo);
            SetActiveDraftPlay(active);
        }

        bool IsDraftPlay(PlayerDraft.SetInfo setInfo)
        {
            // Uses the same condition that enables the play button in the result box, so this
            // panel and that button switch together.
            if (setInfo.isResultMode || setInfo.isMaxDraft)
            {
                return true;
            }
            return false;
        }

        void SetStaticUI()
        {
            UIUtil.SetLabel(this.label_WaitDraftName, GameTextManager.messageIdPlayerDraft.mid_934023);
            UIUtil.SetLabel(this.label_PlayDraftName, GameTextManager.messageIdPlayerDraft.mid_934023);
        }
    }

    [Serializable]
    public class NominationItemUI
    {
        [SerializeField]
        UILabel label_BasicCount;
        [SerializeField]
        UILabel label_PremiumCount;

        /// <summary>
        /// Both labels use the same format text with the stack count, which is 0 when the item data
        /// is null.
        /// </summary>
        public void Apply(PlayerDraft.SetInfo setInfo)
        {
            var basic = setInfo.basicItemData;
            UIUtil.SetLabel(this.label_BasicCount, Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934024, basic != null ? basic.nStackCount : 0));
            var premium = setInfo.premiumItemData;
            UIUtil.SetLabel(this.label_PremiumCount, Manage.Utility.GetStringFormat(GameTextManager.messageIdPlayerDraft.mid_934024, premium != null ? premium.nStackCount : 0));
        }
    }
    #endregion

    #region Object
    /// <summary>
    /// Outward callbacks set by the owner; each handler below invokes its callback only when it is
    /// set.
    /// </summary>
    public System.Action onPlayDraft;
    public System.Action onTakeNomination;
    public System.Action<int> onSearchBox;
    public System.Action<PlayerDraftBase> onOpenSlot;
    public System.Action onClickNotEnoughTicket;

    [SerializeField]
    TokenInfoUI uiTokenInfo;
    [SerializeField]
    DraftOnPlayUI uiDraftOnPlay;

    [SerializeField]
    PlayerDraftNominationListUI uiNominationList;
    [SerializeField]
    NominationItemUI uiNominationItem;

    [SerializeField]
    GameObject goGuideRoot;

    /// <summary>
    /// SetInfo from the last Apply; Execute, the result box and the search handlers read it, and
    /// Adjust does not replace it.
    /// </summary>
    PlayerDraft.SetInfo setInfo;
    #endregion

    #region Callback
    public System.Action onEnterEvent;
    #endregion

    #region Init, setter
    /// <summary>
    /// Must run before any click, so that the list's callbacks point at this screen's handlers.
    /// </summary>
    public void Init()
    {
        SetStaticUI();

        if (null != this.uiTokenInfo)
        {
            this.uiTokenInfo.Init();
        }

        if (null != this.uiNominationList)
        {
            this.uiNominationList.Init();
            this.uiNominationList.onClickBasic = this.OnClickBasic;
            this.uiNominationList.onClickPremium = this.OnClickPremium;
            this.uiNominationList.onClickOpenSlot = this.OnClickOpenSlot;
            this.uiNominationList.onClickNotEnoughTicket = this.OnClickNotEnoughTicket; ;
        }

        if( null != this.uiDraftOnPlay)
        {
            this.uiDraftOnPlay.Init();
        }
    }

    /// <summary>
    /// Stores the data first, because the click handlers and Execute read the stored copy later.
    /// </summary>
    public void Apply(PlayerDraft.SetInfo _setInfo)
    {
        this.setInfo = _setInfo;
        SetTokenInfo(_setInfo);
        SetNominationList(_setInfo);
        SetNominationItem(_setInfo);
        SetDraftOnPlay(_setInfo);
    }

    /// <summary>
    /// Forwards the slot number to the list, which handles centering.
    /// </summary>
    public void OnCenterNomination(int slotNo)
    {
        if( null != this.uiNominationList)
        {
            this.uiNominationList.OnCenterNomination(slotNo);
        }
    }

    public void SetActiveGuide(bool active)
    {
        UIUtil.SetActive(this.goGuideRoot, active);   
    }
    #endregion

    #region onClick
    //계약권 교환하기
    public void OnClickTakeNomination()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0.0f);
        if ( null != this.onTakeNomination)
        {
            this.onTakeNomination();
        }
    }

    public void OnClickPlayDraft()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0.0f);
        // The box receives the stored setInfo, so Apply must have run first; the box's Apply has
        // already run by the time the callback is attached.
        var ui = PlayerDraftNominationResultBoxUI.Open(this.setInfo);

        if( null != ui)
        {
            ui.onPlayDraft = OnPlayDraft;
        }
    }

    //종류별 자세히보기
    public void OnClickNominationDetail()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0.0f);
        PlayerDraftNominationKindDetailBoxUI.Open(this.setInfo);
    }

    void OnClickOpenSlot(PlayerDraftBase pdBase)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0.0f);
        if (null != this.onOpenSlot)
        {
            this.onOpenSlot(pdBase);
        }
    }

    void OnClickNotEnoughTicket()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0.0f);

        if (null != this.onClickNotEnoughTicket)
        {
            this.onClickNotEnoughTicket();
        }
    }
    #endregion

    #region Private method
    void SetTokenInfo(PlayerDraft.SetInfo _setInfo)
    {
        if (null != uiTokenInfo)
        {
            uiTokenInfo.Apply(_setInfo);
        }
    }

    void SetDraftOnPlay(PlayerDraft.SetInfo _setInfo)
    {
        if (null != uiDraftOnPlay)
        {
            uiDraftOnPlay.Apply(_setInfo);
        }
    }

    void SetNominationList(PlayerDraft.SetInfo _setInfo)
    {
        if (null != this.uiNominationList)
        {
            this.uiNominationList.Apply(_setInfo);
        }
    }

    void SetNominationItem(PlayerDraft.SetInfo _setInfo)
    {
        if (null != uiNominationItem)
        {
            uiNominationItem.Apply(_setInfo);
        }
    }

    //상위 재정의 될 CS
    void OnPlayDraft()
    {
        // Called by the result box once the user confirms, before the box closes itself.
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0.0f);
        if (null != this.onPlayDraft)
        {
            this.onPlayDraft();
        }
    }

    void OnClickBasic()
    {
        // Basic and premium search both pass through OnClickSearchBox, each with its item id from
        // the stored setInfo.
        OnClickSearchBox(this.setInfo.basicItemID);
    }

    void OnClickPremium()
    {
        OnClickSearchBox(this.setInfo.premiumItemID);
    }

    void OnClickSearchBox(int itemID)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0.0f);
        if (null != this.onSearchBox)
        {
            this.onSearchBox(itemID);
        }
    }

    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "LabelGx_SlotNoDesc", GameTextManager.messageIdPlayerDraft.mid_934014);
        UIUtil.SetLabel(transform, "LabelGx_NameDesc", GameTextManager.messageIdPlayerDraft.mid_934015);
        UIUtil.SetLabel(transform, "LabelGx_TeamDeck", GameTextManager.messageIdPlayerDraft.mid_934016);
        UIUtil.SetLabel(transform, "LabelGx_YearDesc", GameTextManager.messageIdPlayerDraft.mid_934017);
        UIUtil.SetLabel(transform, "LabelGx_KindDesc", GameTextManager.messageIdPlayerDraft.mid_934018);
        UIUtil.SetLabel(transform, "LabelGx_OverallDesc", GameTextManager.messageIdPlayerDraft.mid_934019);
        UIUtil.SetLabel(transform, "LabelGx_PositonDesc", GameTextManager.messageIdPlayerDraft.mid_934020);
        UIUtil.SetLabel(transform, "LabelGx_AuctionPriceDesc", GameTextManager.messageIdPlayerDraft.mid_934021);
    }
    #endregion

    #region Interface IState
    public void Enter()
    {
        SetActive(true);
        if (null != this.onEnterEvent)
        {
            this.onEnterEvent();
        }
    }

    public void Execute()
    {
        // Each Execute reapplies the stored data so the countdown labels track its time values;
        // nothing happens before Apply has stored a SetInfo.
        if (null != this.uiDraftOnPlay && null != this.setInfo)
        {
            uiDraftOnPlay.Apply(this.setInfo);
        }

        if (null != this.uiTokenInfo && null != this.setInfo)
        {
            uiTokenInfo.Apply(this.setInfo);
        }
    }

    public void Exit()
    {
        SetActive(false);
    }
    #endregion

    #region Interface IPlayerDraftRefresh
    /// <summary>
    /// Refreshes the token, item and list panels from new data, but leaves the wait panel and the
    /// stored setInfo unchanged, so Execute keeps applying the earlier SetInfo.
    /// </summary>
    public void Adjust(PlayerDraft.SetInfo _setInfo)
    {
        if (null != this.uiTokenInfo)
        {
            this.uiTokenInfo.Apply(_setInfo);
        }

        if (null != this.uiNominationItem)
        {
            this.uiNominationItem.Apply(_setInfo);
        }

        if (null != this.uiNominationList)
        {
            this.uiNominationList.Adjust(_setInfo);
        }
    }
    #endregion
}
