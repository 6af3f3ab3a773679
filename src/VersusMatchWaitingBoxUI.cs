/*
 * Shows the matchmaking wait box. Open activates it through MainUI. Apply fills three serialized
 * sub-panels (mode and record, rank class and gauge, roster and play type) from
 * VersusManager.vsCurrent and starts a countdown. Update counts that timer down and invokes
 * onSendPacket when it expires. Cancelling while the countdown runs only closes the box; after it
 * has fired, cancelling goes to onCancelEvent. delayTimer is created in Init, so Apply, Update and
 * Shuts depend on Init having run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class VersusMatchWaitingBoxUI : UIBase
{
    [SerializeField]
    private VersusBaseInfoUI uiBaseInfo = null;
    [SerializeField]
    private VersusClassInfoUI uiClassInfo = null;
    [SerializeField]
    private VersusMatchInfoUI uiMatchInfo = null;

    /// <summary>
    /// Active while the send is still pending; Time holds the seconds left and is decremented in
    /// Update.
    /// </summary>
    private CustomTimer delayTimer;

    public dgOnUIEvent onSendPacket = null;
    public dgOnUIEvent onCancelEvent = null;

    /// <summary>
    /// testing and value are read only by OnTesting, which overwrites the current season point with
    /// value and redraws the class panel.
    /// </summary>
    public bool testing = false;
    public uint value = 5555;

    //--------------------------------------------------
	[System.Serializable]
	public class VersusBaseInfoUI
	{
        [SerializeField]
        private UILabel label_MainDesc = null;
        [SerializeField]
        private UILabel label_ModeType = null;
        [SerializeField]
        private UILabel label_Record = null;
        [SerializeField]
        private UILabel label_MatchCancel = null;

        public void Init()
        {
            UIUtil.SetLabel(label_MainDesc, 912115);        // 対戦相手を探しています
            UIUtil.SetLabel(label_MatchCancel, 912052);     // チャレンジを中止
        }

        /// <summary>
        /// Mode types other than Action and Simulation leave typeName null for the mode label.
        /// </summary>
        public void Apply(VersusInfo info)
        {
            string typeName = null;
            switch (info.modeType)
            {
                case Versus.eModeType.Action:
                    typeName = Manage.Utility.GetString(912013);      // アクションモード
                    break;
                case Versus.eModeType.Simulation:
                    typeName = Manage.Utility.GetString(912012);      // シミュレーションモード
                    break;
            }
            UIUtil.SetLabel(label_ModeType, typeName);

            // The record string is formatted from win, draw and lose counts, in that order.
            UIUtil.SetLabel(label_Record, Manage.Utility.GetStringFormat(912009, new object[] { info.winCount, info.drawCount, info.loseCount }));
        }
	}

	[System.Serializable]
	public class VersusClassInfoUI
	{
        [SerializeField]
        private UILabel label_LeftClassTitle = null;
        [SerializeField]
        private UILabel label_RightClassTitle = null;
        [SerializeField]
        private RankGradeIconUI uiLeftGradeIcon = null;
        [SerializeField]
        private RankGradeIconUI uiRightGradeIcon = null;
        [SerializeField]
        private RankGradeIconUI uiCurrentGradeIcon = null;
        [SerializeField]
        private MatchCountRecordsUI uiMatchRecord = null;
        [SerializeField]
        private VersusModeDetailInfoUI.PointGaugeUI uiPointGauge = null;
        [SerializeField]
        private GameObject go_RankingPointGroup = null;
        [SerializeField]
        private UILabel label_RankingPoint = null;
        [SerializeField]
        private GameObject go_PromotionGroup = null;
        [SerializeField]
        private UILabel label_PromotionTitle = null;
        [SerializeField]
        private UILabel label_PromotionDesc = null;

        /// <summary>
        /// Stored by Apply so that the private Set methods can read it without a parameter.
        /// </summary>
        private VersusInfo currVsInfo;

        public void Init()
        {
            UIUtil.SetLabel(label_PromotionDesc, 912119);       // あと○○昇格戦に勝利すると表示されます
            go_PromotionGroup.SetActive(false);
            go_RankingPointGroup.SetActive(false);
            uiPointGauge.Init();
            // Sets the visible range of the point gauge.
            uiPointGauge.SetRange(0.11f, 0.89f);
        }

        public void Apply(VersusInfo info)
        {
            currVsInfo = info;
            // On null info the panel keeps whatever it showed before.
            if (currVsInfo == null)
            {
                return;
            }

            SetMatchingState();
            SetRankingPointInfo();
            SetMatchResultInfo();
        }

        private void SetRankingPointInfo()
        {
            UIUtil.SetLabel(label_RankingPoint, Manage.Utility.GetStringFormat(913051, new object[] { currVsInfo.nowRankPoint }));       // ○○○○pt
        }

        private void SetMatchResultInfo()
        {
            uiMatchRecord.Apply(currVsInfo);
        }

        #region Class-Normal
        /// <summary>
        /// クラス名設定
        /// </summary>
        private void SetRankClassInfo()
        {
            // Looks up the class from the mode and the current rank points; without a match the
            // icons and titles are left unchanged.
            VersusUserGroupPointData currClass = VersusUserGroupPointTBL.GetData(currVsInfo.modeType, currVsInfo.nowRankPoint);
            if (currClass == null)
            {
                return;
            }
            uiCurrentGradeIcon.Apply(currClass, currVsInfo.nowRank);

            int leftClassID = currClass.classID - 1;
            // Class IDs of 0 or below are not looked up, and the left icon then receives null. The
            // right lookup has no such guard.
            VersusUserGroupPointData leftClass = 0 < leftClassID ? VersusUserGroupPointTBL.GetDataByClassID(currVsInfo.modeType, leftClassID) : null;
            if (uiLeftGradeIcon != null)
            {
                uiLeftGradeIcon.Apply(leftClass, 0);
            }

            int rightClassID = currClass.classID + 1;
            VersusUserGroupPointData rightClass = VersusUserGroupPointTBL.GetDataByClassID(currVsInfo.modeType, rightClassID);
            uiRightGradeIcon.Apply(rightClass, 0);

            // Titles are cleared because in this state the icons alone describe the neighbouring
            // classes.
            UIUtil.SetLabel(label_LeftClassTitle, string.Empty);
            UIUtil.SetLabel(label_RightClassTitle, string.Empty);
        }
        #endregion

        #region Class-Promotion
        private void SetPromotionClassInfo()
        {
            VersusUserGroupPointData currClass = VersusUserGroupPointTBL.GetData(currVsInfo.modeType, currVsInfo.nowRankPoint);
            if (currClass == null)
            {
                return;
            }

            // The left side always shows the current class, labelled as the class to be promoted
            // from.
            SetLeftClassInfo(currClass);

            // The right side shows the class with ID one lower, labelled as demotion, when the
            // balance is Demotion or the class's pointMax equals its UpgradePoint. Otherwise it
            // shows the class with ID one higher, labelled as a promotion challenge.
            if (currVsInfo.GetBalance(true) == Versus.eBalanceType.Demotion)
            {
                SetRightClassInfo(VersusUserGroupPointTBL.GetDataByClassID(currVsInfo.modeType, currClass.classID - 1), false);
            }
            else if (currClass.pointMax == currClass.UpgradePoint)
            {
                SetRightClassInfo(VersusUserGroupPointTBL.GetDataByClassID(currVsInfo.modeType, currClass.classID - 1), false);
            }
            else
            {
                SetRightClassInfo(VersusUserGroupPointTBL.GetDataByClassID(currVsInfo.modeType, currClass.classID + 1), true);
            }
        }
        #endregion

        private void SetMatchingState()
        {
            VersusUserGroupPointData currClass = VersusUserGroupPointTBL.GetData(currVsInfo.modeType, currVsInfo.nowRankPoint);
            if (currClass == null)
            {
                return;
            }

            // Challenger and Demotion swap the ranking-point group for the promotion group, and
            // their icons are filled by SetPromotionClassInfo. Every other balance shows the
            // points gauge and uses SetRankClassInfo. Both groups start hidden in Init, so exactly
            // one of them becomes visible here.
            if (currVsInfo.GetBalance(true) == Versus.eBalanceType.Challenger || currVsInfo.GetBalance(true) == Versus.eBalanceType.Demotion)
            {
                go_PromotionGroup.SetActive(true);
                go_RankingPointGroup.SetActive(false);
                SetPromotionInfo(currVsInfo.GetBalance(true));

                SetPromotionClassInfo();
            }
            else
            {
                go_PromotionGroup.SetActive(false);
                go_RankingPointGroup.SetActive(true);
                uiPointGauge.Apply(currVsInfo);

                SetRankClassInfo();
            }
        }

        private void SetPromotionInfo(Versus.eBalanceType type)
        {
            // Any type other than Challenger gets the demotion title. Only Challenger and Demotion
            // reach this method.
            int msgId = (type == Versus.eBalanceType.Challenger) ? 912033 : 912034;
            UIUtil.SetLabel(label_PromotionTitle, msgId);
        }

        private void SetLeftClassInfo(VersusUserGroupPointData data)
        {
            uiLeftGradeIcon.Apply(data, 0);
            UIUtil.SetLabel(label_LeftClassTitle, 912116);      // 昇格まで
        }

        private void SetRightClassInfo(VersusUserGroupPointData data, bool isChallenger)
        {
            uiRightGradeIcon.Apply(data, 0);
            int msgId = (isChallenger) ? 912117 : 912118;       // 昇格中 or 降格中
            UIUtil.SetLabel(label_RightClassTitle, msgId);
        }
	}

    [System.Serializable]
    public class VersusMatchInfoUI
    {
        [SerializeField]
        private UILabel label_RosterTitle = null;
        [SerializeField]
        private UILabel label_SelectRoster = null;
        [SerializeField]
        private UILabel label_PlayTypeTitle = null;
        [SerializeField]
        private UILabel label_SelectPlayType = null;

        public void Init()
        {
            UIUtil.SetLabel(label_RosterTitle, 900426);     // 選択ロスター
            UIUtil.SetLabel(label_PlayTypeTitle, 912120);   // プレイモード
        }

        public void Apply(VersusInfo info)
        {
            SetRoster(info.playRoster);
            SetPlayType(info.playType, info.inningType, info.setInfo.ruleType);
        }

        private void SetRoster(int roster)
        {
            string strRoster = string.Empty;
            // Only roster 1 maps to "A"; every other value, including 0, shows "B".
            if (roster == 1)
            {
                strRoster = "A";
            }
            else
            {
                strRoster = "B";
            }
            UIUtil.SetLabel(label_SelectRoster, Manage.Utility.GetStringFormat(912017, new object[] { strRoster }));       // Roster を○に設定
        }

        private void SetPlayType(Match.PlayType playType, Versus.eInningType inningType, Match.GameRule ruleType)
        {
            string typeName = string.Empty;
            if (playType == Match.PlayType.Simul)
            {
                typeName = Manage.Utility.GetString(912014);      // シミュレーション
            }
            else
            {
                int msgId = 0;
                string strInningType = string.Empty;

                // The FullCount rule overrides the inning type. An inning type not listed below
                // leaves msgId at 0.
                if (ruleType == Match.GameRule.FullCount)
                {
                    msgId = 912016;
                }
                else 
                {
                    switch (inningType)
                    {
                    case Versus.eInningType.Inning1:
                        msgId = 912240;     // 1回
                        break;
                    case Versus.eInningType.Inning4:
                        msgId = 912241;     // 4回
                        break;
                    case Versus.eInningType.Inning9:
                        msgId = 912015;     // フル
                        break;
                    }
                }

                strInningType = Manage.Utility.GetString(msgId);
                typeName = Manage.Utility.GetStringFormat(912121, new object[] { strInningType });       // プレイ（○イニング制）
            }
            UIUtil.SetLabel(label_SelectPlayType, typeName);
        }
    }

    [System.Serializable]
    public class MatchCountRecordsUI
    {
        [SerializeField]
        private MatchCountRecordUI[] countRecords = null;

        public void Apply(VersusInfo vsInfo)
        {
            if (vsInfo != null)
            {
                // The results are copied before Reverse so the list held in VersusInfo is not
                // reordered.
                List<byte> dataList = new List<byte>();
                for (int i = 0; i < vsInfo.userMatchResultTop10.Count; i++)
                {
                    dataList.Add(vsInfo.userMatchResultTop10[i]);
                }
                dataList.Reverse();

                // Slots are filled from the reversed list and any extra slots receive -1. Example:
                // stored results [1, 0, 2] become [2, 0, 1], so with five slots the box shows
                // Draw, Lose, Win, then "-" twice.
                int idx = 0;
                foreach (MatchCountRecordUI item in countRecords)
                {
                    if (idx < dataList.Count)
                    {
                        item.Apply(dataList[idx++]);
                    }
                    else
                    {
                        item.Apply(-1);
                    }
                }
            }
        }
    }

    [System.Serializable]
    public class MatchCountRecordUI
    {
        /// <summary>
        /// Values match the result bytes stored in userMatchResultTop10: 0 lose, 1 win, 2 draw.
        /// </summary>
        public enum CountType
        {
            Lose = 0,
            Win,
            Draw,
            Total,
        };

        public UISprite sprite_Result = null;
        public UILabel label_Result = null;

        public void Apply(int result = -1)
        {
            SetResult(result);
        }

        private void SetResult(int result)
        {
            // The int is cast straight to CountType, so -1, Total (3) and any other unlisted value
            // fall to the default "-" display.
            switch ((CountType)result)
            {
            case CountType.Win:
                UIUtil.SetLabel(label_Result, 913016);      // ○
                UIUtil.SetColor(sprite_Result, ContentsColorTBL.GetColor(15));
                break;
            case CountType.Draw:
                UIUtil.SetLabel(label_Result, 913018);      // △
                UIUtil.SetColor(sprite_Result, ContentsColorTBL.GetColor(10));
                break;
            case CountType.Lose:
                UIUtil.SetLabel(label_Result, 913017);      // ●
                UIUtil.SetColor(sprite_Result, ContentsColorTBL.GetColor(20));
                break;
            default:
                UIUtil.SetLabel(label_Result, "-");         // -
                UIUtil.SetColor(sprite_Result, ContentsColorTBL.GetColor(9));
                break;
            }
        }
    }

    //--------------------------------------------------
    public static VersusMatchWaitingBoxUI Open(dgOnUIEvent dgSendPacket)
	{
		// Returns null when MainUI cannot activate the window.
		VersusMatchWaitingBoxUI ui = MainUI.ActiveUI<VersusMatchWaitingBoxUI>(UI.VersusMatchWaitingBox, new UIResc("Versus/VersusMatchWaitingBoxUI"));
		if (ui == null)
		{
			return null;
		}
        // Apply starts the countdown before onSendPacket is assigned. This works because the
        // callback is only read from Update, once the timer has expired.
        ui.Apply();
        ui.onSendPacket = dgSendPacket;
        ui.Open();
		return ui;
	}

	//--------------------------------------------------
	public static void Close()
	{
		// Deactivates the window through MainUI, then plays the cancel sound and hides it.
		VersusMatchWaitingBoxUI ui = MainUI.InactiveUI<VersusMatchWaitingBoxUI>(UI.VersusMatchWaitingBox);
		if (ui == null)
		{
			return;
		}
        ui.OnClose();
	}

	//--------------------------------------------------
    private VersusManager versusMgr
    {
        get { return Singleton<VersusManager>.Inst; }
    }

	//--------------------------------------------------
	public override void Init()
	{
        base.Init();
        if (uiBaseInfo != null)
        {
            uiBaseInfo.Init();
        }

        if (uiClassInfo != null)
        {
            uiClassInfo.Init();
        }

        if (uiMatchInfo != null)
        {
            uiMatchInfo.Init();
        }

        delayTimer = new CustomTimer();
    }

	//--------------------------------------------------
	public override void Clear()
	{
		base.Clear();
	}

	//--------------------------------------------------
	public override bool Shuts()
	{
        // The sound is played here only when no countdown is running, because on that path
        // OnCancelEvent does not reach OnClose. While the timer is active, OnClose plays the sound
        // itself, so it is not played twice. Returning true reports the request as handled.
        if (!delayTimer.Active)
        {
            AppSound.PlayUISound(UIEffectSound.Cancel);
        }
        OnCancelEvent();
        return true;
	}

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

	//--------------------------------------------------
	public void Open()
	{
        SetActive(true);
	}

    void Update()
    {
        // The timer is stopped before sending so that the next frame cannot fire the send again.
        if (delayTimer.Active)
        {
            delayTimer.Time -= Time.deltaTime;
            if (delayTimer.Time <= 0)
            {
                SetDelayTimer(false, 0);
                SendJoinPacket();
            }
        }
    }

    //--------------------------------------------------
    public void Apply()
    {
        // Without a manager the panels keep their previous content and no countdown starts.
        if (versusMgr == null)
        {
            return;
        }

        if (uiBaseInfo != null)
        {
            uiBaseInfo.Apply(versusMgr.vsCurrent);
        }

        if (uiClassInfo != null)
        {
            uiClassInfo.Apply(versusMgr.vsCurrent);
        }

        if (uiMatchInfo != null)
        {
            uiMatchInfo.Apply(versusMgr.vsCurrent);
        }

        // Versus.Utility.matchingSceneCount is used as the countdown length in seconds, since
        // Update subtracts Time.deltaTime from it.
        float delaySceneTime = Versus.Utility.matchingSceneCount;
        SetDelayTimer(true, delaySceneTime);
    }

    private void SetDelayTimer(bool active, float time = 0.0f)
    {
        delayTimer.Active = active;
        delayTimer.Time = time;
    }

    private void SendJoinPacket()
    {
        // The timer is stopped even when no callback is set.
        if (onSendPacket != null)
        {
            onSendPacket();
        }
        SetDelayTimer(false);
    }

    //--------------------------------------------------
    //--------------------------------------------------
    public void OnClick_MatchCancel()
    {
        OnCancelEvent();
    }

    //--------------------------------------------------
    private void OnCancelEvent()
    {
        // While the countdown is still pending, cancelling stops it and closes the box, so no
        // packet is sent. Once it has fired, the request is handed to onCancelEvent. If that is
        // null, nothing happens.
        if (delayTimer.Active)
        {
            SetDelayTimer(false);
            OnClose();
        }
        else if (onCancelEvent != null)
        {
            onCancelEvent();
        }
    }

    //--------------------------------------------------
    //--------------------------------------------------
    private void OnTesting()
    {
        if (testing == false)
        {
            return;
        }

        VersusInfo info = Singleton<VersusManager>.Inst.vsCurrent;
        if (info == null)
        {
            return;
        }
        
        // Skips the update when value already equals nowRankPoint. Otherwise it writes value into
        // rateInfo.currSeasonCurrPoint and redraws only the class panel.
        if (value == info.nowRankPoint)
        {
            return;
        }
        
        info.rateInfo.currSeasonCurrPoint = (int)value;

        if (uiClassInfo != null)
        {
            uiClassInfo.Apply(versusMgr.vsCurrent);
        }
    }
}
