/*
 * Shows one player card, its current skill, the list of skills it could receive and the gold and
 * cash cost of regranting its skill. Open finds the card by unique ID and Apply fills every
 * section from it; the static Refresh runs RefreshUI on an existing dialog, which redraws from the
 * same cached playerBase and plays an animation. OnOK checks the point balance and then the cash
 * balance against the cost table, offers the shop if either is short, and otherwise sends a
 * regrant request for the card. playerBase and probabilitySkills are state that Apply sets and
 * Clear drops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSkillListBoxUI : UIBase {

    [Header("Box Base")]

    [SerializeField]
    private Unit.StringUIs unit_Strings;

    [Header("Current Skill")]

    [SerializeField]
    private GameObject go_CardRoot;

    [SerializeField]
    private GameObject prefab_Card;

    [SerializeField]
    private PlayerSkillListItemUI item_CurrSkill;

    [SerializeField]
    private GameObject go_Animation;

    [Header("SkillList")]

    [SerializeField]
    private GameObject go_NormalText;

    [SerializeField]
    private Unit.ScrollViewUI unit_ScrollView;

    [Header("Cost")]

    [SerializeField]
    private UILabel label_GoldCost;

    [SerializeField]
    private UILabel label_CashCost;

    // Cache Data
    List<SkillData> probabilitySkills;

    #region External Property (Dialog, Popup 을 열기 위해 외부에서 꼭 설정해줘야 하는 Data)
    
    #endregion

    #region External Property (외부에서 사용하는 값. Setter 가 없으면 내, 외부 모두 설정 불가능)
    /// <summary>
    /// Set by Apply and stays null if the card is not found, in which case RefreshUI does nothing
    /// and OnOK shows the fallback message.
    /// </summary>
    public PlayerBase playerBase { get; private set; }
    /// <summary>
    /// Copied from playerBase.skillUID at each Apply and RefreshUI.
    /// </summary>
    public int curSkillID { get; private set; }
    public PlayerCardUI playerCard { get; private set; }
    #endregion

    #region Init / Clear

    /// <summary>
    /// 초기화 함수
    /// </summary>
    public override void Init()
    {
        base.Init();

        SetStrings();
        unit_ScrollView.Init();

        // Kept hidden at start so the animation object appears only when RefreshUI calls
        // PlayAnimation.
        if (go_Animation != null) {
            UIUtil.SetActive(go_Animation, false);
        }
    }

    /// <summary>
    /// 해제 함수
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        unit_ScrollView.RemoveAll();

        if (playerBase != null) {
            playerBase = null;
        }

        if (probabilitySkills != null) {
            probabilitySkills = null;
        }
    }
    #endregion

    #region Response Methods

    /// <summary>
    /// 이 UI 가 닫히는 시점에 상황에 맞게 대처하는 함수.
    /// - 이 UI 가 닫히기 전에 이전 UI 를 검색해서 그 UI 가 다시 열리게 해야 하는 등의 처리가 필요할 때 사용.
    /// - return false 를 리턴하면 UI 가 닫히지 않게 된다. (return 전에 UI 가 닫히게 처리해줘야 한다)
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }
    #endregion

    #region Etc

    /// <summary>
    /// 창을 열어주는 함수, 외부에서 호출 필요
    /// </summary>
    public static PlayerSkillListBoxUI Open(int uniqueID)
    {
        PlayerSkillListBoxUI ui = MainUI.ActiveUI<PlayerSkillListBoxUI>(UI.PlayerSkillListBoxUI, new UIResc("BoxUI/PlayerSkillListBoxUI"), true, false);
        if (null != ui)
            ui.Apply(uniqueID);
        return ui;
    }

    /// <summary>
    /// 갱신
    /// </summary>
    public static void Refresh()
    {
        // Looks up an existing instance only; if the dialog is not present nothing happens.
        PlayerSkillListBoxUI ui = MainUI.GetUI<PlayerSkillListBoxUI>(UI.PlayerSkillListBoxUI);
        if (null != ui)
            ui.RefreshUI();
    }

    /// <summary>
    /// 창닫기
    /// </summary>
    public static void Close()
    {
        PlayerSkillListBoxUI ui = MainUI.GetUI<PlayerSkillListBoxUI>(UI.PlayerSkillListBoxUI);
        if (null != ui)
            ui.OnClose();
    }
    
    public void Apply(int uniqueID)
    {
        // When no card matches, the method returns before drawing anything, so whatever was shown
        // before stays on screen while playerBase is null.
        playerBase = Singleton<CardManager>.Inst.FindCard(uniqueID);
        if (playerBase == null)
        {
            return;
        }

        curSkillID = playerBase.skillUID;

        // A skillUID of 0 or less means no current skill; the null passes on, becoming grade 0 in
        // SetSkillList and the placeholder row in SetSkill.
        SkillData curSkill = playerBase.skillUID > 0 ? SkillListTBL.GetData(playerBase.skillUID) : null;

        SetCard();
        SetSkill(curSkill);
        SetSkillList(curSkill);
        SetCost(playerBase.cardKind);
    }

    public void RefreshUI()
    {
        if (playerBase == null)
        {
            return;
        }

        // Reads skillUID again from the same cached object, so the redraw shows whatever has since
        // been changed on that object.
        curSkillID = playerBase.skillUID;

        SkillData curSkill = SkillListTBL.GetData(playerBase.skillUID);

        SetCard();
        SetSkill(curSkill);
        SetSkillList(curSkill);
        SetCost(playerBase.cardKind);
        // Only RefreshUI plays the animation; the first Apply does not.
        PlayAnimation();
    }

    private void SetStrings()
    {
        if (unit_Strings == null) {
            return;
        }

        Unit.StringUIs.SetLabel(unit_Strings, 0, 926001);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 926002);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 926003);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 926004);
        Unit.StringUIs.SetLabel(unit_Strings, 4, 926005);
        Unit.StringUIs.SetLabel(unit_Strings, 5, 926006);
        Unit.StringUIs.SetLabel(unit_Strings, 6, 900082);
    }

    private void SetCard()
    {
        if (go_CardRoot == null || prefab_Card == null) {
            return;
        }

        playerCard = UIUtil.GetPrefab<PlayerCardUI>(go_CardRoot, prefab_Card, false);
        if (playerCard == null) {
            return;
        }

        playerCard.Apply(playerBase);
    }

    private void SetSkill(SkillData skillData)
    {
        if (item_CurrSkill == null) {
            return;
        }

        item_CurrSkill.Apply(skillData);
    }

    private void SetSkillList(SkillData skillData)
    {
        if (go_NormalText == null || unit_ScrollView == null) {
            return;
        }

        // Grade 0 is used when there is no current skill.
        int curSkillGrade = skillData != null ? skillData.skillGrade : 0;

        probabilitySkills = Manage.Utility.GetSkillList(playerBase.playerID, curSkillGrade, playerBase.playerEnchant);
        if (probabilitySkills == null) {
            return;
        }

        // An empty list shows the plain text and hides the scroll view; a null list returns
        // earlier and leaves both as they were.
        if (probabilitySkills.Count <= 0) {
            UIUtil.SetActive(go_NormalText, true);
            UIUtil.SetActive(unit_ScrollView, false);
            return;
        }

        UIUtil.SetActive(go_NormalText, false);
        UIUtil.SetActive(unit_ScrollView, true);

        // Removing old rows first stops a repeat Apply or RefreshUI from duplicating entries.
        unit_ScrollView.RemoveAll();

        for (int i = 0; i < probabilitySkills.Count; ++i)
        {
            if (probabilitySkills.Count <= i)
            {
                return;
            }

            PlayerSkillListItemUI item = unit_ScrollView.AddItem<PlayerSkillListItemUI>();
            if (item != null)
            {
                item.Init();
                item.Apply(probabilitySkills[i]);
                // Zero-padded to three digits, so index 7 becomes "007" and name order matches
                // index order for up to 1000 rows.
                item.transform.name = string.Format("{0:D3}", i);
            }
        }

        // Reposition lays out the new rows before ResetPosition moves the view back to its start.
        unit_ScrollView.Reposition();
        unit_ScrollView.ResetPosition();
    }

    private void SetCost(int playerKind)
    {
        // Uses playerBase's card kind and enchant; the playerKind argument is not read.
        SkillChangeCostData costData = SkillChangeCostTBL.GetData(playerBase.cardKind, playerBase.playerEnchant);
        if (costData == null) {
            return;
        }

        UIUtil.SetLabel(label_GoldCost, Manage.Utility.GetMoneyText(costData.skillChangeMoney));
        UIUtil.SetLabel(label_CashCost, Manage.Utility.GetMoneyText(costData.skillChangeCash));
    }
    #endregion

    #region UI Methods

    private void PlayAnimation() {
        if (go_Animation != null) {
            UIUtil.SetActive(go_Animation, true);
        }
    }

    public void OnAnimationEnd()
    {
        // Shows the message first and then hides the animation object, so the next RefreshUI can
        // make it visible again.
        MessageUI.Active(925251, 1.5f, true, false, null, true);

        if (go_Animation != null) {
            UIUtil.SetActive(go_Animation, false);
        }
    }

    public void OnClose()
    {
        SetActive(false);
    }

    public void OnOK()
    {
        if (playerBase != null)
        {
            SkillChangeCostData costData = SkillChangeCostTBL.GetData(playerBase.cardKind, playerBase.playerEnchant);
            if (costData != null)
            {
                // 금액 체크
                if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT) < costData.skillChangeMoney) {
                    MessageBoxUI.Open(MsgType.OkCancel, id => {
                        if (id == MsgID.Ok) {
                            // Show ShopUI
                            ShopPopUp.Open(6, 1);
                        }
                    }, NotiType.Question, 0, 900306, 0);
                    return;
                }

                // 캐시 체크
                if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH) < costData.skillChangeCash) {
                    MessageBoxUI.Open(MsgType.OkCancel, id => {
                        if (id == MsgID.Ok) {
                            // Show ShopUI
                            ShopPopUp.Open(6, 0);
                        }
                    }, NotiType.Question, 0, 900305, 0);
                    return;
                }

                // Nothing changes locally here; the display updates only when RefreshUI runs.
                Net.GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT(playerBase.uniqueID);
                return;
            }
        }

        // Reached when playerBase is null or the cost table has no row for it.
        MessageUI.Active(933118, 3f, true, false, null, true);
    }

    public void OnCancel()
    {
        OnClose();
    }

    /// <summary>
    /// Sound is kept in separate methods from OnOK and OnCancel.
    /// </summary>
    public void OnOKSound() {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnCancelSound() {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }
    #endregion
}
