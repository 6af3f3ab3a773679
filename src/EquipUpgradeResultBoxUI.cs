/*
 * Shows the result of an equipment upgrade attempt: a main animation plus either a success panel
 * or a failure panel. Open loads or fetches the box, and Apply fills the original item icon, the
 * tuning stats and the before/after stat labels. Apply also starts a 7-second timer and hooks the
 * result sound to the animation check. Update polls that timer and, on expiry, reveals the
 * touch-to-close layer and, where allowed, the restore button. Restore opens an OK/Cancel cost box
 * whose OK forwards the item to onRestoreEXP. Every close runs ResetUI, which hides all parts and
 * replaces the timer.
 */
using UnityEngine;
using System;

/* 성공, 실패 결과 박스 */

public class EquipUpgradeResultBoxUI : UIBase
{
    /// <summary>
    /// Receives targetData.uniqueID and targetData.transcend when the user confirms the restore
    /// box. Open assigns it after Apply, so each Open replaces the previous caller's callback.
    /// </summary>
    public Action<int, byte> onRestoreEXP = null;

    /// <summary>
    /// Slots 0 to 4 are filled once by SetStaticUI.
    /// </summary>
    [SerializeField] Unit.StringUIs stringUIs = null;

    [SerializeField] Animation ani_Main = null;

    [SerializeField] Animation ani_Success = null;
    [SerializeField] Animation ani_Fail = null;

    [SerializeField] Unit.ItemUnitUI uiItemUnit_Org = null;
    [SerializeField] GameObject effTuning_Org = null;
    [SerializeField] UILabel label_TuningStat_Org = null;

    [SerializeField] Unit.ItemUnitUI uiItemUnit_Success_Result = null;
    [SerializeField] GameObject effTuning_Success = null;
    [SerializeField] UILabel label_TuningStat_Success = null;

    [SerializeField] Unit.ItemUnitUI uiItemUnit_Fail = null;
    [SerializeField] GameObject effTuning_Fail = null;
    [SerializeField] UILabel label_TuningStat_Fail = null;

    [SerializeField] UILabel label_SucPrevStat = null;
    [SerializeField] UILabel label_SucCurrStat = null;

    [SerializeField] UILabel label_FailPrevStat = null;
    [SerializeField] UILabel label_FailCurrStat = null;

    [SerializeField] UIButton button_RestoreEXP = null;
    [SerializeField] GameObject goTouchScreen = null;

    [SerializeField] EffectAniCheck aniCheck = null;

    /// <summary>
    /// Set by Apply and read by SetButtonUI, the failure branch of SetStatInfo, OnRestoreEXP and
    /// OnMsgRestoreExp. A null orgData leaves the previous value in place.
    /// </summary>
    private EquipBase targetData = null;

    /// <summary>
    /// Armed for 7 seconds by SetActiveAnimation and polled by Update. Init and ResetUI each
    /// replace it with a fresh instance.
    /// </summary>
    private ExpireTimer aniTimer;
    /// <summary>
    /// True from Apply until the timer expires. Update clears it first, so SetButtonUI(true) runs
    /// once per shown result.
    /// </summary>
    private bool isActiveAni = false;

    private bool isSuccess = false;

    /// <summary>
    /// If ActiveUI returns null, nothing is applied and null is returned. The result is applied
    /// before the box is made visible.
    /// </summary>
    public static EquipUpgradeResultBoxUI Open(bool isSuccess, EquipBase orgData, int orgItemID, int resultItemID, Action<int, byte> onRestoreEXP)
    {
        EquipUpgradeResultBoxUI ui = MainUI.ActiveUI<EquipUpgradeResultBoxUI>(UI.EquipUpgradeResultBoxUI,
                                        new UIResc("BoxUI/EquipItemUpgradeBox/EquipUpgradeResultBoxUI"), true, false);

        if (ui != null)
        {
            ui.Apply(isSuccess, orgData, orgItemID, resultItemID);
            ui.onRestoreEXP = onRestoreEXP;

            ui.SetActive(true);
        }

        return ui;
    }

    /// <summary>
    /// Reaches the box through the same ActiveUI call and resource path as Open, then runs OnClose,
    /// so the cancel sound and the full reset happen here too.
    /// </summary>
    public static void Close()
    {
        EquipUpgradeResultBoxUI ui = MainUI.ActiveUI<EquipUpgradeResultBoxUI>(UI.EquipUpgradeResultBoxUI,
                                        new UIResc("BoxUI/EquipItemUpgradeBox/EquipUpgradeResultBoxUI"), true, false);

        if (ui != null)
            ui.OnClose();
    }

    /// <summary>
    /// Both result panels start hidden; Apply later shows only the one that matches the outcome.
    /// The timer is created here so Update can read isExpire before any Apply.
    /// </summary>
    public override void Init()
    {
        base.Init();

        SetStaticUI();

        UIUtil.SetActive(ani_Success.gameObject, false);
        UIUtil.SetActive(ani_Fail.gameObject, false);

        aniTimer = new ExpireTimer();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closing from outside takes the same path as OnClose and reports that it handled the close.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();

        return true;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        ResetUI();

        SetActive(false);
    }

    void Update()
    {
        // Once per result, after the 7-second timer runs out, the buttons and touch layer appear.
        if (isActiveAni == true && aniTimer.isExpire == true)
        {
            isActiveAni = false;

            SetButtonUI(true);
        }
    }

    /// <summary>
    /// Slots 2 and 3 receive the same text ID.
    /// </summary>
    void SetStaticUI()
    {
        // 강화 완료
        Unit.StringUIs.SetLabel(stringUIs, 0, 929184, null);
        // 강화 실패
        Unit.StringUIs.SetLabel(stringUIs, 1, 929185, null);
        // 이전
        Unit.StringUIs.SetLabel(stringUIs, 2, 925626);
        // 이전
        Unit.StringUIs.SetLabel(stringUIs, 3, 925626);
        // 되돌리기
        Unit.StringUIs.SetLabel(stringUIs, 4, 929187);
    }

    /// <summary>
    /// The new ExpireTimer drops any pending expiry from the last result, so it cannot reveal
    /// buttons on a box that was closed early.
    /// </summary>
    public void ResetUI()
    {
        SetButtonUI(false);

        UIUtil.SetActive(goTouchScreen, false);

        UIUtil.SetActive(ani_Success.gameObject, false);
        UIUtil.SetActive(ani_Fail.gameObject, false);
        
        UIUtil.SetActive(ani_Main.gameObject, false);

        isActiveAni = false;
        isSuccess = false;

        aniTimer = new ExpireTimer();
    }

    public void Apply(bool isSuccess, EquipBase orgData, int orgItemID, int resultItemID)
    {
        // The flag is stored before the null check. A null orgData therefore changes only the
        // outcome and starts no timer, animation or sound.
        this.isSuccess = isSuccess;

        if (orgData == null) 
            return;

        targetData = orgData;

        SetDefaultItemInfo(orgData, orgItemID);

        if (isSuccess == true)
            SetSuccessInfo(orgData, orgItemID, resultItemID);
        else
            SetFailInfo(orgData, orgItemID);

        SetActiveAnimation();

        // Old events are removed before adding, so repeated results do not stack several sound
        // callbacks on the shared animation check.
        aniCheck.RemoveEventAll();
        aniCheck.AddEvent(new EventDelegate(OnResultSound));

        AppSound.PlayUISound(UIEffectSound.EQ_TranscentStart);
    }

    void SetDefaultItemInfo(int orgItemID)
    {
        UIUtil.SetActive(ani_Main.gameObject, true);

        if (uiItemUnit_Org != null)
        {
            uiItemUnit_Org.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
            uiItemUnit_Org.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
            uiItemUnit_Org.Apply(new ItemUnit(orgItemID, 0));
        }
    }

    /// <summary>
    /// Shows the main animation and the original item icon, built from orgItemID with count 0. The
    /// tuning text and effect come from eqBase; with no tuning, the effect is hidden.
    /// </summary>
    void SetDefaultItemInfo(EquipBase eqBase, int orgItemID)
    {
        UIUtil.SetActive(ani_Main.gameObject, true);

        if (uiItemUnit_Org != null)
        {
            uiItemUnit_Org.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
            uiItemUnit_Org.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
            uiItemUnit_Org.Apply(new ItemUnit(orgItemID, 0));
        }

        SetTuningStat(label_TuningStat_Org, eqBase);
        UIUtil.SetActive(effTuning_Org, (eqBase != null) ? eqBase.isTuning : false);
    }

	/// <summary>
	/// The result icon uses resultItemID, but the before/after stat labels are derived from
	/// orgItemID in SetStatInfo.
	/// </summary>
	void SetSuccessInfo(EquipBase eqBase, int orgItemID, int resultItemID)
    {
        UIUtil.SetActive(ani_Success.gameObject, true);

        if (uiItemUnit_Success_Result != null)
        {
            uiItemUnit_Success_Result.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
            uiItemUnit_Success_Result.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
            uiItemUnit_Success_Result.Apply(new ItemUnit(resultItemID, 0));
        }

        SetTuningStat(label_TuningStat_Success, eqBase);
        UIUtil.SetActive(effTuning_Success, (eqBase != null) ? eqBase.isTuning : false);

        SetStatInfo(true, orgItemID);
    }

    /// <summary>
    /// Joins every valid tuning stat as "name +value" with ", ". statCount counts only appended
    /// entries, so skipped invalid entries leave no stray commas. Example: valid 5 and 3 around one
    /// invalid entry gives "A +5, B +3". A null eqBase gives an empty label.
    /// </summary>
    void SetTuningStat(UILabel ui, EquipBase eqBase)
    {
        System.Text.StringBuilder stat = new System.Text.StringBuilder();

        stat.Length = 0;

        Int32 statCount = 0;
        if (null != eqBase)
        {
            foreach (AddStatData data in eqBase.tuningAddStat.listStat)
            {
                if (!data.isValid)
                    continue;
                if (0 < statCount)
                    stat.Append(", ");

                stat.Append(string.Format("{0} +{1}", Manage.Utility.GetAddStatName(data.statType), data.statValue));
                statCount++;
            }
        }
        UIUtil.SetLabel(ui, stat.ToString());
    }

    void SetSuccessInfo(int orgItemID, int resultItemID)
    {
        UIUtil.SetActive(ani_Success.gameObject, true);

        if (uiItemUnit_Success_Result != null)
        {
            uiItemUnit_Success_Result.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
            uiItemUnit_Success_Result.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
            uiItemUnit_Success_Result.Apply(new ItemUnit(resultItemID, 0));
        }

        SetStatInfo(true, orgItemID);
    }

	/// <summary>
	/// A failed attempt leaves the item unchanged, so the failure icon uses orgItemID again.
	/// </summary>
	void SetFailInfo(EquipBase eqBase, int orgItemID)
    {
        UIUtil.SetActive(ani_Fail.gameObject, true);

        if (uiItemUnit_Fail != null)
        {
            uiItemUnit_Fail.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
            uiItemUnit_Fail.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
            uiItemUnit_Fail.Apply(new ItemUnit(orgItemID, 0));
        }

        SetTuningStat(label_TuningStat_Fail, eqBase);
        UIUtil.SetActive(effTuning_Fail, (eqBase != null) ? eqBase.isTuning : false);

        SetStatInfo(false, orgItemID);
    }

	void SetFailInfo(int orgItemID)
    {
        UIUtil.SetActive(ani_Fail.gameObject, true);

        if (uiItemUnit_Fail != null)
        {
            uiItemUnit_Fail.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
            uiItemUnit_Fail.SetViewer(new Unit.ItemUnitUI.Viewer(false, true));
            uiItemUnit_Fail.Apply(new ItemUnit(orgItemID, 0));
        }

        SetStatInfo(false, orgItemID);
    }

    /// <summary>
    /// On success, the table row for orgItemID gives an equip ID through itemEffectValue. The
    /// previous label shows that ID and the current label shows GetUpgradeNextEquipID of it; a
    /// missing row leaves both labels untouched. On failure, both labels show targetData.equipID,
    /// so the text is identical.
    /// </summary>
    void SetStatInfo(bool isSuccess, int orgItemID)
    {
        if (isSuccess == true)
        {
            ItemTBLData data = ItemTBL.GetData(orgItemID);
            if (data == null) return;

            int orgEquipID = data.itemEffectValue;

            UIUtil.SetLabel(label_SucPrevStat, GetStatInfo(orgEquipID));
            UIUtil.SetLabel(label_SucCurrStat, GetStatInfo(Equip.Utility.GetUpgradeNextEquipID(orgEquipID)));
        }
        else
        {
            UIUtil.SetLabel(label_FailPrevStat, GetStatInfo(targetData.equipID));
            UIUtil.SetLabel(label_FailCurrStat, GetStatInfo(targetData.equipID));
        }
    }

    /// <summary>
    /// Only the first addStat entry is shown. An unknown equipID gives an empty string.
    /// </summary>
    string GetStatInfo(int equipID)
    {
        PlayerEquipData data = EquipListTBL.GetData(equipID);
        if (data == null) return string.Empty;

        return string.Format("{0} +{1}", Manage.Utility.GetAddStatName(data.addStat[0].statType), data.addStat[0].statValue);
    }

    void SetActiveAnimation()
    {
        aniTimer.Active(7f);
        isActiveAni = true;
    }

    /// <summary>
    /// Passing false hides both the restore button and the touch layer. Passing true always shows
    /// the touch layer, and shows restore only when the attempt failed and expPrecent is not 100.
    /// Example: failure at 40 shows restore; success hides it.
    /// </summary>
    void SetButtonUI(bool isActive)
    {
        bool isAct = true;

        if (isActive == true)
        {
            if (targetData.expPrecent == 100 || isSuccess == true)
                isAct = false;
        }

        UIUtil.SetActive(button_RestoreEXP, (isActive == true) ? isAct : false);
        UIUtil.SetActive(goTouchScreen, isActive);
    }

    /// <summary>
    /// OK hands the item to the callback but leaves this box open. Any other answer closes the box.
    /// </summary>
    void OnMsgRestoreExp(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            if (onRestoreEXP != null)
                onRestoreEXP(targetData.uniqueID, targetData.transcend);
        }
        else
        {
            OnClose();
        }
    }

    /// <summary>
    /// Runs from the animation check event added in Apply, so the outcome sound follows the
    /// animation, not the start sound.
    /// </summary>
    void OnResultSound()
    {
        if (isSuccess == true)
            AppSound.PlayUISound(UIEffectSound.EQ_TranscentSuccess);
        else
            AppSound.PlayUISound(UIEffectSound.EQ_TranscentFail);
    }

    // 버튼 이벤트
	public void OnRestoreEXP()
	{
        AppSound.PlayUISound(UIEffectSound.Ok);

        int restoreCostType;
        long restoreCost;
        // The restore price depends on the item's grade and equipType.
        Equip.Utility.GetUpgradeRestoreCostInfo(targetData.grade, targetData.equipType, out restoreCostType, out restoreCost);

        // The cost goes into the silver slot or the gold slot according to its payment type, and
        // -1 fills the other. Example: silver at 5000 passes 5000 and -1.
        MessageBoxUI.Open(MsgType.OkCancel, OnMsgRestoreExp, NotiType.Notification, 929187, 929186, 0, 0, 
            (restoreCostType == (int)PaymentType.SILVER) ? restoreCost : -1, 
            (restoreCostType == (int)PaymentType.GOLD) ? restoreCost : -1, -1, -1);
    }
}
