/*
 * Shows a dialog for extending the contracts of a list of players, where the user ticks players
 * and sees what the extension will cost. Every change to the selection (single or select-all),
 * every sort and every Apply runs RefreshMoney and RefreshButton. RefreshMoney adds up a price for
 * each selected player from the client-side contract table, subtracts it from the live point
 * balance, and stores whether that balance covers it. OnRecharterOK reads that stored flag: if the
 * balance is short it offers the shop; otherwise it hands the selected uIDs to onRecharterOK.
 * Hiding the dialog empties the player list, so each Open starts from the list passed to Apply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player 연장 Dialog
/// 
/// [주의사항]
/// Dialog / Popup 에서 .prefab 의 Component 를 가져올 때에는
/// 꼭 Component 에 .cs 파일을 붙여놓고 [SerializeField] class 로 잡을 것.
/// 그래야 서버에서 이미지 및 기타 리소스가 바뀌어도 무리 없이 .prefab 을 유지할 수 있다.
/// </summary>
public class PlayerRecharterBoxUI : UIBase
{
    /// <summary>
    /// Receives the uIDs of the players ticked at the moment the user confirms.
    /// </summary>
    public delegate void dgOnRecharterOK(List<int> uIDs);
    public dgOnRecharterOK onRecharterOK;
    public dgOnUIEvent onRecharterCancel;

    [SerializeField]
    private UILabel label_MoneyHave;

    [SerializeField]
    private UILabel label_MoneyUsed;

    [SerializeField]
    private UILabel label_MoneyRemain;

    [SerializeField]
    private UILabel label_MoneyHaveValue;

    [SerializeField]
    private UILabel label_MoneyUsedValue;

    [SerializeField]
    private UILabel label_MoneyRemainValue;

    [SerializeField]
    private UILabel label_Recharter;

    [SerializeField]
    private UIButtonGx button_Recahrter;

    [SerializeField]
    private PlayerListGroupUI group_PlayerList;

    /// <summary>
    /// Written only by RefreshMoney and read by OnRecharterOK, so it holds the result of the most
    /// recent refresh, not a fresh check at click time.
    /// </summary>
    private bool isEnoughMoney;

    #region External Property (Dialog, Popup 을 열기 위해 외부에서 꼭 설정해줘야 하는 Data)
    #endregion

    #region External Property (외부에서 사용하는 값. Setter 가 없으면 내, 외부 모두 설정 불가능)
    /// <summary>
    /// Reads the point balance on every access rather than caching it, so each refresh shows the
    /// current amount.
    /// </summary>
    private long userMoney
    {
        get { return Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT); }
    }
    #endregion

    #region Init / Clear

    /// <summary>
    /// 초기화 함수
    /// </summary>
    public override void Init()
    {
        base.Init();

        SetStaticUI();

        if (group_PlayerList != null)
        {
            group_PlayerList.Init();
            // Both selection callbacks lead to RefreshMoney and RefreshButton, keeping the totals
            // and the button state in step with the ticks.
            group_PlayerList.onCheckPlayerCard = OnCheckPlayerCard;
            group_PlayerList.onAllCheck = OnClickCheckAllPlayerCard;
        }

        // Registers RefreshMoney for the Shop_Close refresh under "Shop", so a Shop_Close refresh
        // recalculates the balance labels and isEnoughMoney without reopening the dialog.
        RefreshUI.Register("Shop", RefreshType.Shop_Close, RefreshMoney, false);
    }

    /// <summary>
    /// 해제 함수
    /// </summary>
    public override void Clear()
    {
        if (group_PlayerList != null)
            group_PlayerList.Clear();

        base.Clear();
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
        // Plays the cancel sound and hides the dialog, but unlike OnClickClose it does not invoke
        // onRecharterCancel.
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);

        return true;
    }
    #endregion

    #region Control Methods (기능별 처리 함수)
    public override void SetActive(bool value)
    {
        // Players are cleared only when hiding, and SetActive(false) runs after the clear.
        if (!value && group_PlayerList != null) {
            group_PlayerList.ClearPlayers();
        }
        base.SetActive(value);
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(label_MoneyHave, 911098);
        UIUtil.SetLabel(label_MoneyUsed, 911099);
        UIUtil.SetLabel(label_MoneyRemain, 911100);
        UIUtil.SetLabel(label_Recharter, 900086);
    }

    public void Apply(List<PlayerBase> playerList)
    {
        if (group_PlayerList != null) {
            // Recharter TEAM List 는 다른 컨텐츠와 공용으로 사용하지 않는다.
            // 다른 곳과 공유되면, 비활성화 시키면 안된다.
            group_PlayerList.Apply(playerList, true, true, true, true, false);
        }

        // With a null list the money labels keep their previous values; the button is still
        // refreshed from the current selection count.
        if (playerList != null) {
            RefreshMoney();
        }

        RefreshButton();
    }

    public void AddPlayer(PlayerBase player)
    {
        if (group_PlayerList != null) {
            group_PlayerList.AddPlayer(player, true, false);
        }
    }

    public void Refresh(PlayerListGroupUI.Type sortType)
    {
        // None means keep the group's current sort type; the current direction (sortLesser) is
        // always reused.
        if (sortType == PlayerListGroupUI.Type.None) {
            sortType = group_PlayerList.sortType;
        }
        if (group_PlayerList != null) {
            group_PlayerList.Sort(sortType, group_PlayerList.sortLesser);
        }

        RefreshMoney();
        RefreshButton();
    }

    private void OnClickCheckAllPlayerCard(bool check)
    {
        RefreshMoney();
        RefreshButton();
    }
    
    private void OnClickPlayerCard(int uID, bool check)
    {
        Debug.LogFormat("[RECAHRTER] player({0}) check({1}) change!",uID,check);

        RefreshMoney();
        RefreshButton();
    }

    private void OnCheckPlayerCard()
    {
        RefreshMoney();
        RefreshButton();
    }

    private void RefreshButton()
    {
        bool canRefresh = false;
        if (group_PlayerList != null && button_Recahrter != null)
        {
            // The button is enabled as soon as one player is ticked, whether or not the balance
            // covers the cost; OnRecharterOK handles a short balance.
            canRefresh = 0 < group_PlayerList.GetSelPlayerCount();
        }

        UIUtil.SetButton(button_Recahrter, canRefresh);
    }

    private void RefreshMoney()
    {
        // Money 갱신
        long recharterMoney = CalRecharterMoney();
        // Can go negative: a balance of 5000 with 6000 selected gives -1000, so isEnoughMoney
        // becomes false and the remaining label turns red.
        long remainMoney = userMoney - recharterMoney;

        isEnoughMoney = remainMoney >= 0 ? true : false;
        UIUtil.SetLabel(label_MoneyHaveValue, Manage.Utility.GetMoneyText(userMoney));
        UIUtil.SetLabel(label_MoneyUsedValue, Manage.Utility.GetMoneyText(recharterMoney));
        // Red is passed only for a negative remainder; otherwise the color argument is null.
        UIUtil.SetLabel(label_MoneyRemainValue, Manage.Utility.GetMoneyText(remainMoney), remainMoney < 0 ? CustomColor.ETC_Red : null);
    }
    
    private int CalRecharterMoney()
    {
        int totalMoney = 0;

        List<int> uIDs = null;
        // When GetSelPlayerUIDs returns false the total stays 0. A uID that FindPlayerCard cannot
        // resolve adds 0, because GetRecharterMoney returns 0 for null.
        if (group_PlayerList.GetSelPlayerUIDs(out uIDs)) {
            foreach (int uID in uIDs) {

                PlayerBase playerBase = Manage.Utility.FindPlayerCard(uID);
                int money = GetRecharterMoney(playerBase);

                totalMoney += money;
            }
        }

        return totalMoney;
    }

    private int GetRecharterMoney(PlayerBase player)
    {
        if (player != null)
        {
            // 연장 가격은 클라에서 저장하고 있는 Data 로 계산한다.
            ManageContractData contractData = ManageContractTBL.GetData(player.cardKind, player.playerEnchant, player.overall);
            if (contractData != null) {

                // Multiplies the table cost by (30 - remainRecharter): cost 100 with
                // remainRecharter 10 gives 100 * 20 = 2000. A zero cost or remainRecharter of 30
                // or more gives a result of 0 or less, which is logged and counted as 0.
                int recharterCost = contractData.cost * (30 - player.remainRecharter);
                if (recharterCost <= 0)
                {
                    Debug.LogErrorFormat("[RECHARTER] player({0}) recharter cost value ({1})", player.uniqueID, recharterCost);
                    return 0;
                }

                return recharterCost;
            }
        }

        // Reached for a null player or a missing contract row; that player then adds nothing to
        // the total.
        return 0;
    }
    #endregion

    #region UI Event

    public void OnClickClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);

        // Unlike Shuts, this path notifies the caller through onRecharterCancel after hiding.
        if (onRecharterCancel != null) {
            onRecharterCancel();
        }
    }

    public void OnRecharterOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // With a short balance the dialog stays open and onRecharterOK is not called; choosing Ok
        // in the question box opens the shop.
        if (isEnoughMoney == false) {
            MessageBoxUI.Open(MsgType.OkCancel, OnChangeGoldShopScene, NotiType.Question, 0, 900306, 0);
            return;
        }

        if (onRecharterOK != null && group_PlayerList != null) {
            List<int> uIDs = null;
            // The callback runs only if the selected uIDs were obtained; the dialog is hidden in
            // every non-short case, including when no callback is set.
            if (group_PlayerList.GetSelPlayerUIDs(out uIDs)) {
                onRecharterOK(uIDs);
            }
        }
        
        SetActive(false);
    }

    void OnChangeGoldShopScene(MsgID id)
    {
        if (id == MsgID.Ok) {

            // Show ShopUI
            ShopPopUp.Open(6, 1);
        }
    }
    #endregion

    #region Static Methods
    /// <summary>
    /// players may be null; Apply then skips the money refresh but still sets the button from the
    /// current selection.
    /// </summary>
    public static PlayerRecharterBoxUI Open(List<PlayerBase> players = null)
    {
        PlayerRecharterBoxUI ui = MainUI.ActiveUI<PlayerRecharterBoxUI>(UI.PlayerRecharterBox
            , new UIResc("BoxUI/PlayerRecharterBox/PlayerRecharterBoxUI"));

        if (ui != null) {
            ui.SetActive(true);
            ui.Apply(players);
        }

        return ui;
    }

    public static void CloseDialog()
    {
        // Clearing both callbacks stops a later Open from firing the handlers of an earlier
        // caller.
        PlayerRecharterBoxUI ui = MainUI.InactiveUI<PlayerRecharterBoxUI>(UI.PlayerRecharterBox);
        ui.onRecharterOK = null;
        ui.onRecharterCancel = null;
    }
    #endregion
}
