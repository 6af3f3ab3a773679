/*
 * A scroll-list row for a mission package that shows either the package header or one mission step
 * of it. ApplyTitle fills the TitleGroupUI half with name, description, emblem, validity or
 * countdown, and either the price or the claimed-step progress. ApplyMission fills the
 * MissionGroupUI half with one step's reward item, mission name, lock icon and progress state.
 * Both keep the same MissionPackageData, and the row's Update forwards every frame to the title
 * group so the countdown refreshes. OnClickPackage sends a tap to onPurchase for an unpurchased
 * header, or to onComplete with the step's table row when the manager reports the reward ready.
 */
using System;
using UnityEngine;

public class MissionPackageListItemUI : UIBase
{
    /// <summary>
    /// Plain serializable class, not a component, so Unity fills its widget fields through the
    /// row's serialized field but never calls its Update itself.
    /// </summary>
    [Serializable]
    public class TitleGroupUI
    {
        public UISprite sprite_PackageEmblem;
        public UISprite sprite_TimeImage;
        public UILabel label_PackageTitle;
        public UILabel label_VaildDay;
        public UILabel label_Mileage;
        public UILabel label_RemainTime;
        public UILabel label_PackageDesc;
        public UISprite sprite_ProgressBG;
        public UILabel label_PackageProgress;
        public GoodsPriceUI uiPrice;

        /// <summary>
        /// isSetData stays false until Apply runs, which keeps Update from reading packageData
        /// while it is still null.
        /// </summary>
        MissionPackageData packageData = null;
        bool isSetData = false;

        /// <summary>
        /// Static text and the cost area are set once here; only the time-dependent part is redrawn
        /// afterwards through Update.
        /// </summary>
        public void Apply(MissionPackageData data)
        {
            packageData = data;
            isSetData = true;

            SetPackageBaseInfo();
            SetCostInfo();
        }

        public void Update()
        {
            if (isSetData == true)
            {
                SetRemainTime();
            }
        }

        void SetPackageBaseInfo()
        {
            UIUtil.SetLabel(label_PackageTitle, Manage.Utility.GetString(packageData.defineTBLData.packageNameStringID));
            UIUtil.SetLabel(label_PackageDesc, Manage.Utility.GetString(packageData.defineTBLData.missionTextStringID));
            Manage.Utility.SetMissionPackageEmblemAtlas(sprite_PackageEmblem, packageData.defineTBLData.packageEmblemName);
        }

        /// <summary>
        /// Unpurchased packages show the validity-day text and, only when bonusMileage is above
        /// zero, the mileage label. Purchased ones show a countdown built from
        /// expireTime.remainTime in its largest unit: 1 day 5 h 3 min formats (1, 5); 3 h 20 min
        /// formats (3, 20); 45 s formats (0, 45).
        /// </summary>
        void SetRemainTime()
        {
            if (packageData.purchaseData.isPurchased == false)
            {
                UIUtil.SetActive(label_RemainTime, false);
                UIUtil.SetActive(sprite_TimeImage, false);

                UIUtil.SetActive(label_Mileage, true);
                UIUtil.SetActive(label_VaildDay, true);
                UIUtil.SetLabel(label_VaildDay, Manage.Utility.GetStringFormat(packageData.defineTBLData.packageValidDayStringID, packageData.defineTBLData.packageValidDay));

                if (packageData.bonusMileage > 0)
                {
                    UIUtil.SetLabel(label_Mileage, string.Format(Manage.Utility.GetString(936505), Manage.Utility.GetMoneyText(packageData.bonusMileage)));
                }
                else
                {
                    UIUtil.SetActive(label_Mileage, false);
                }
            }
            else
            {
                UIUtil.SetActive(label_Mileage, false);
                UIUtil.SetActive(label_VaildDay, false);

                UIUtil.SetActive(label_RemainTime, true);
                UIUtil.SetActive(sprite_TimeImage, true);

                string remainMsg = string.Empty;
                TimeSpan remainTime = packageData.purchaseData.expireTime.remainTime;

                if (1 <= remainTime.Days && remainTime.TotalSeconds > 0)
                {
                    remainMsg = Manage.Utility.GetStringFormat(936411, remainTime.Days, remainTime.Hours);
                }
                else if (1 <= remainTime.Hours && remainTime.TotalSeconds > 0)
                {
                    remainMsg = Manage.Utility.GetStringFormat(936418, remainTime.Hours, remainTime.Minutes);
                }
                else if (remainTime.Seconds > 0 || remainTime.Minutes > 0)
                {
                    remainMsg = Manage.Utility.GetStringFormat(936419, remainTime.Minutes, remainTime.Seconds);
                }
                else
                {
                    remainMsg = Manage.Utility.GetStringFormat(936420);
                    // On expiry the package description is also replaced, and this repeats every
                    // frame while the row stays expired.
                    UIUtil.SetLabel(label_PackageDesc, 936421);
                }

                UIUtil.SetLabel(label_RemainTime, remainMsg);
            }
        }

        /// <summary>
        /// Purchased packages hide the price and show claimed-step progress; unpurchased ones hide
        /// progress and show the price of the goods' first slot with a fixed background color.
        /// </summary>
        void SetCostInfo()
        {
            string countMsg = string.Empty;
            UIColor colorTxtBG = null;
            UIColor colorBtn = null;

            // 구매했을때
            if (packageData.purchaseData.isPurchased == true)
            {
                //물건 가격 We의 경우 WE XXX  이부분 txt 요녀석 지움
                UIUtil.SetActive(uiPrice, false);
                // 진행상황 숨겨져 있는 라벨 보이게 하여 표시
                UIUtil.SetActive(label_PackageProgress, true);

                // Only an exact match of received count and table row count counts as finished; 3
                // received of 5 rows takes the else branch and formats (3, 5).
                if (packageData.purchaseData.btCurrentRecvCount == packageData.lstTBLData.Count)
                {
                    countMsg = Manage.Utility.GetStringFormat(936417);
                    colorTxtBG = CustomColor.Color_08;
                    colorBtn = new UIColor(0.3019608f, 0.7137255f, 0.2509804f);
                }
                else
                {
                    countMsg = Manage.Utility.GetStringFormat(936415, packageData.purchaseData.btCurrentRecvCount, packageData.lstTBLData.Count);
                    colorTxtBG = CustomColor.Color_08;
                    colorBtn = new UIColor(1f, 0.7529412f, 0f);
                }

                UIUtil.SetLabel(label_PackageProgress, countMsg);
                label_PackageProgress.color = (Color)colorTxtBG;
                sprite_ProgressBG.color = (Color)colorBtn;
            }
            else
            {
                UIUtil.SetActive(label_PackageProgress, false);
                UIUtil.SetActive(uiPrice, true);
                uiPrice.Apply(packageData.goodsData, packageData.goodsData.slotData[0]);
                uiPrice.bgColor = new UIColor(0f, 0.20392157f, 0.44313726f);
            }
        }
    }

    /// <summary>
    /// Plain serializable class that shows one mission step of a purchased or unpurchased package.
    /// </summary>
    [Serializable]
    public class MissionGroupUI
    {
        public Unit.ItemUnitUI uiItemUnit;
        public UILabel label_ItemName;
        public UILabel label_MissionName;
        public UILabel label_MissionState;
        public UISprite sprite_Complete;
        public UISprite sprite_StateBG;
        public UISprite sprite_StateLine;
        public UISprite sprite_Lock;

        MissionPackageData packageData = null;
        /// <summary>
        /// Steps are 1-based: step n reads lstTBLData[n - 1].
        /// </summary>
        byte missionStep = 0;

        MissionPackageManager mgr { get { return Singleton<MissionPackageManager>.Inst; } }
        /// <summary>
        /// Returns null when the step is past the end of the table: with 2 rows, step 3 gives null
        /// and step 2 gives index 1.
        /// </summary>
        ShopDirectListData missionData
        {
            get
            {
                if (packageData.lstTBLData.Count < missionStep)
                {
                    return null;
                }
                return packageData.lstTBLData[missionStep - 1];
            }
        }

        /// <summary>
        /// Data and step are stored first because every setter below reads them through missionData
        /// and packageData.
        /// </summary>
        public void Apply(MissionPackageData data, byte step)
        {
            packageData = data;
            missionStep = step;

            SetLock();
            SetItemName();
            SetMissionName();
            SetMissionProgressState();
        }

        /// <summary>
        /// Locked whenever the package is unpurchased; a purchased package is locked only while its
        /// mission is incomplete and the manager reports Lock for this UID and step, so a completed
        /// package never shows the lock.
        /// </summary>
        void SetLock()
        {
            bool isLock = false;
            
            if (packageData.purchaseData.isPurchased == false)
            {
                isLock = true;
            }
            else
            {
                if (packageData.isCompletedMission == false)
                {
                    if (mgr.IsEnableTakeMissionReward(packageData.UID, missionStep) == MissionPackage_StepState.Lock)
                    {
                        isLock = true;
                    }
                }
            }

            UIUtil.SetActive(sprite_Lock, isLock);
        }

        void SetItemName()
        {
            if (uiItemUnit != null)
            {
                // The icon gets no tooltip and the 128-size icon prefab before the reward item and
                // count are applied.
                uiItemUnit.SetToolTip(null, false);
                uiItemUnit.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
                uiItemUnit.Apply(new ItemUnit(missionData.missionRewardItemID, missionData.missionRewardItemCount), true);
            }
        }

        void SetMissionName()
        {
            UIUtil.SetLabel(label_MissionName, Manage.Utility.GetStringFormat(missionData.missionNameStringID, missionData.missionClearCondition));
        }

        /// <summary>
        /// Compares the package-wide achievement count with this step's cumulative threshold
        /// missionAddClearCondition, giving three states: not purchased, threshold reached
        /// (completed or claimable), or still in progress.
        /// </summary>
        void SetMissionProgressState()
        {
            int totalProgressCount = missionData.missionAddClearCondition;
            int currentProgressCount = packageData.purchaseData.nCurrentAchievementCount;

            bool isCompleted = false;
            string progressMsg = string.Empty;
            UIColor colorMission = null;
            UIColor colorState = null;
            UIColor colorLine = null;

            //구매 하지 않았다면
            if (packageData.purchaseData.isPurchased == false)
            {
                // The total is wrapped in NGUI inline color markup; unpurchased rows always show
                // zero progress.
                progressMsg = string.Format("{0} / [c][003485]{1}", 0, missionData.missionClearCondition);
                colorMission = CustomColor.Color_11;

                colorState = CustomColor.Color_06;
                colorLine = CustomColor.Color_07;
            }
            //구매 했다면                   
            else
            {
                if (totalProgressCount <= currentProgressCount)
                {
                    // 미션 다완료 
                    if (missionStep <= packageData.purchaseData.btCurrentRecvCount)
                    {
                        // A reached step is completed only when its index is within the received
                        // count: with btCurrentRecvCount 2, step 2 is completed and step 3 is
                        // claimable.
                        isCompleted = true;
                        progressMsg = Manage.Utility.GetString(936014); // 완료
                        colorMission = CustomColor.Color_11;
                        colorState = CustomColor.Color_08;
                        colorLine = CustomColor.Color_01;
                    }
                    // 받을수는 있음 아직 다 하지는 않음
                    else
                    {
                        progressMsg = Manage.Utility.GetString(936408);
                        colorMission = CustomColor.Color_08;
                        colorState = new UIColor(1f, 0.7529412f, 0f);
                        colorLine = new UIColor(1f, 0.95686275f, 0.32156864f);
                    }
                }
                //아직 받을수는 없다.
                else
                {
                    // Progress inside this step: clear condition 10, threshold 30, current 25
                    // gives 10 - (30 - 25) = 5, shown as "5 / 10"; current 15 gives -5, clamped to
                    // 0 below.
                    int remainProgressCount = missionData.missionClearCondition - (totalProgressCount - currentProgressCount);

                    progressMsg = string.Format("{0} / [c][003485]{1}", (remainProgressCount < 0 ? 0 : remainProgressCount), missionData.missionClearCondition);
                    colorMission = CustomColor.Color_11;
                    colorState = CustomColor.Color_06;
                    colorLine = CustomColor.Color_07;
                }
            }

            // The complete mark is shown only by the completed branch; every other state hides it.
            UIUtil.SetActive(sprite_Complete, isCompleted);
            UIUtil.SetLabel(label_MissionState, progressMsg, colorMission);
            UIUtil.SetColor(sprite_StateBG, (Color)colorState);
            UIUtil.SetColor(sprite_StateLine, (Color)colorLine);
        }
    }

    /// <summary>
    /// Set by the owner of the list and invoked from OnClickPackage; a null callback makes the tap
    /// do nothing.
    /// </summary>
    public Action<MissionPackageData> onPurchase = null;
    public Action<ShopDirectListData> onComplete = null;

    [SerializeField]
    UISprite sprite_PackageImage;
    [SerializeField]
    GameObject go_TitleGroup;
    [SerializeField]
    GameObject go_MissionGroup;
    [SerializeField]
    TitleGroupUI ui_TitleGroup;
    [SerializeField]
    MissionGroupUI ui_MissionGroup;

    /// <summary>
    /// Set by ApplyTitle or ApplyMission; isTitleGroup decides which path OnClickPackage and
    /// SetPackageImage take.
    /// </summary>
    MissionPackageData packageData = null;
    byte missionStep = 0;
    bool isTitleGroup = false;

    MissionPackageManager packageMgr { get { return Singleton<MissionPackageManager>.Inst; } }
    ShopDirectListData missionData
    {
        get
        {
            if (packageData.lstTBLData.Count < missionStep)
            {
                return null;
            }
            return packageData.lstTBLData[missionStep - 1];
        }
    }
    /// <summary>
    /// Needs a prior Apply call, since packageData starts null.
    /// </summary>
    public int UID { get { return packageData.defineTBLData.packageUID; } }
    public byte STEP { get { return missionStep; } }

    /// <summary>
    /// Forwards every frame; the title group ignores it until its own Apply has run.
    /// </summary>
    void Update()
    {
        if (ui_TitleGroup != null)
        {
            ui_TitleGroup.Update();
        }
    }

    /// <summary>
    /// A null package or scroll view returns early and leaves the row as it was.
    /// </summary>
    public void ApplyTitle(MissionPackageData data, UIScrollView sv)
    {
        if (data == null || sv == null)
        {
            return;
        }

        packageData = data;
        isTitleGroup = true;

        UIUtil.SetActive(go_TitleGroup, true);
        UIUtil.SetActive(go_MissionGroup, false);
        ui_TitleGroup.Apply(packageData);

        // Only header rows get their drag handler bound to the list's scroll view here;
        // ApplyMission does not call this.
        SetDragScrollView(sv);
        SetPackageImage();
    }

    public void ApplyMission(MissionPackageData data, byte step, UIScrollView sv)
    {
        if (data == null || sv == null)
        {
            return;
        }

        packageData = data;
        missionStep = step;
        isTitleGroup = false;

        UIUtil.SetActive(go_TitleGroup, false);
        UIUtil.SetActive(go_MissionGroup, true);
        ui_MissionGroup.Apply(packageData, step);

        SetPackageImage();
    }

    void SetDragScrollView(UIScrollView sv)
    {
        // Points the first child UIDragScrollView at the list's scroll view so drags on this row
        // move the list; with no such child nothing changes.
        UIDragScrollView dragScroll = GameObjectUtil.FindChildInComponent<UIDragScrollView>(transform);
        if (dragScroll != null)
        {
            dragScroll.scrollView = sv;
        }
    }

    void SetPackageImage()
    {
        Manage.Utility.SetMissionPackageEmblemAtlas(sprite_PackageImage, packageData.defineTBLData.packageImageName);

        // Header rows show the package image at full opacity, mission rows at 0.3.
        sprite_PackageImage.alpha = isTitleGroup == true ? 1f : 0.3f;
    }

    /// <summary>
    /// Headers request a purchase only while unpurchased. Mission rows reach onComplete only when
    /// the manager returns Ready_Reward, which breaks out of the switch; Ready_Over shows an alert
    /// and every other state returns silently.
    /// </summary>
    public void OnClickPackage()
    {
        if (isTitleGroup == true)
        {
            // 구매했으면 리턴
            if (packageData.purchaseData.isPurchased == true)
                return;

            // 구매 하러 간다
            if(onPurchase != null)
                onPurchase(packageData);
        }
        else
        {
            switch (packageMgr.IsEnableTakeMissionReward(UID, missionStep))
            {
                case MissionPackage_StepState.Ready_Reward:
                    break;

                case MissionPackage_StepState.Ready_Over:
                    MessageBoxUI.Open(MsgType.Ok
                        , null
                        , NotiType.Alert
                        , Manage.Utility.GetString(936403)      // 알림
                        , Manage.Utility.GetString(936414)      // 시간 만료
                        );
                    return;

                default:
                    return;
            }

            // 보상 받으러 간다.
            if(onComplete != null)
                onComplete(missionData);
        }
    }
}
