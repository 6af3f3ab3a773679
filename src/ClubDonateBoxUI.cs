/*
 * Shows the gold and diamond donation options of ClubDonateTBL and lets the player step through
 * each list, then donate. The amount the team has already given today comes from outside through
 * SetDonated. Apply shows 0 for it until the info request answers. Each donation is checked
 * against the day's maximum in ClubDefineTBL before it is sent to ClubInterface.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Club donation box: the gold (ClubDonateTBL uID 1) and diamond (uID 2) donation options; a
/// donation gives the club points (reward 1) and exp (reward 2) of its row.
/// </summary>
public class ClubDonateBoxUI : UIBase
{
    public const int GoldID = 1;
    public const int CashID = 2;

    [SerializeField] UILabel label_Gold;
    [SerializeField] UILabel label_Cash;
    /// <summary>What each picked donation gives the club (ClubDonateTBL's rewards), and what the team gave today.</summary>
    [SerializeField] UILabel label_GoldReward;
    [SerializeField] UILabel label_CashReward;
    [SerializeField] UILabel label_Donated;

    /// <summary>
    /// Filled by Apply. Each list is indexed by selectGold or selectCash.
    /// </summary>
    List<ClubDonateData> lstGold = new List<ClubDonateData>();
    List<ClubDonateData> lstCash = new List<ClubDonateData>();

    public int selectGold { get; set; }
    public int selectCash { get; set; }
    /// <summary>What the team has given its club today (the server's donation info).</summary>
    public long donatedGold { get; private set; }
    public long donatedCash { get; private set; }

    public static ClubDonateBoxUI Open()
    {
        ClubDonateBoxUI ui = MainUI.ActiveUI<ClubDonateBoxUI>(UI.ClubDonateBoxUI, new UIResc("Club/BoxUI/ClubDonateBoxUI"), true, false);
        if (null != ui) { ui.Apply(); }
        return ui;
    }

    public static void Close()
    {
        ClubDonateBoxUI ui = MainUI.GetUI<ClubDonateBoxUI>(UI.ClubDonateBoxUI);
        if (null != ui) { ui.OnClose(); }
    }

    /// <summary>
    /// Only updates an instance that already exists, and then redraws it.
    /// </summary>
    public static void SetDonated(long gold, long cash)
    {
        ClubDonateBoxUI ui = MainUI.GetUI<ClubDonateBoxUI>(UI.ClubDonateBoxUI);
        if (null != ui) { ui.donatedGold = gold; ui.donatedCash = cash; ui.Refresh(); }
    }

    /// <summary>A donation past the day's most (ClubDefineTBL Donate_GoldMax / Donate_CashMax) is refused here.</summary>
    static bool OverMax(long given, int unit, ClubDefine max)
    {
        // A donation that lands exactly on the maximum is allowed. With a maximum of 10,000 and
        // 9,000 given, a unit of 1,000 passes, while a unit of 2,000 is refused with a message.
        if (given + unit <= ClubDefineTBL.GetData(max)) return false;
        MessageUI.Active(Manage.Utility.GetStringFormat(905011, Manage.Utility.GetString(970320)));
        return true;
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void Apply()
    {
        lstGold = ClubDonateTBL.GetMoneyList(GoldID);
        lstCash = ClubDonateTBL.GetMoneyList(CashID);
        // Selections start at the first option every time the box opens.
        selectGold = selectCash = 0;
        Refresh();
        // The request goes out after the first draw. The answer arrives later through SetDonated.
        ClubInterface.OnClubDonateInfo();
    }

    public void Refresh()
    {
        ClubDonateData gold = Get(lstGold, selectGold);
        ClubDonateData cash = Get(lstCash, selectCash);
        UIUtil.SetLabel(label_Gold, gold != null ? Manage.Utility.GetMoneyText(gold.unit, false) : string.Empty);
        UIUtil.SetLabel(label_Cash, cash != null ? Manage.Utility.GetMoneyText(cash.unit, false) : string.Empty);
        UIUtil.SetLabel(label_GoldReward, Rewards(gold));
        UIUtil.SetLabel(label_CashReward, Rewards(cash));
        // today's gifts: "Gold 1,000 / Cash 10"
        UIUtil.SetLabel(label_Donated, string.Format("{0} {1} / {2} {3}", Manage.Utility.GetString(960001), Manage.Utility.GetMoneyText(donatedGold, false),
            Manage.Utility.GetString(960002), Manage.Utility.GetMoneyText(donatedCash, false)));
    }

    /// <summary>A donation's rewards by their items' names ("Club gold x 10").</summary>
    static string Rewards(ClubDonateData data)
    {
        if (data == null) return string.Empty;
        List<string> given = new List<string>();
        // A reward is listed only when both its id and its value are above 0. If neither
        // qualifies, the result is empty.
        if (0 < data.rewardID1 && 0 < data.rewardValue1) given.Add(Manage.Utility.GetItemName(data.rewardID1, data.rewardValue1));
        if (0 < data.rewardID2 && 0 < data.rewardValue2) given.Add(Manage.Utility.GetItemName(data.rewardID2, data.rewardValue2));
        return string.Join(", ", given);
    }

    static ClubDonateData Get(List<ClubDonateData> lst, int idx)
    {
        // Returns null for a missing list or an out-of-range index, so an empty table shows blank
        // labels and blocks donating.
        return (lst != null && 0 <= idx && idx < lst.Count) ? lst[idx] : null;
    }

    /// <summary>
    /// Wraps around: with three options, index 2 goes to 0. An empty list does nothing.
    /// </summary>
    public void OnClickNextGold() { if (0 < lstGold.Count) { selectGold = (selectGold + 1) % lstGold.Count; Refresh(); } }
    public void OnClickNextCash() { if (0 < lstCash.Count) { selectCash = (selectCash + 1) % lstCash.Count; Refresh(); } }

    public void OnClickDonateGold()
    {
        ClubDonateData data = Get(lstGold, selectGold);
        if (data == null || OverMax(donatedGold, data.unit, ClubDefine.Donate_GoldMax)) return;
        // Gold goes in the first amount and 0 in the second. OnClickDonateCash does the reverse.
        ClubInterface.OnClubDonate(data.unit, 0, data.rewardValue1, data.rewardValue2);
    }

    public void OnClickDonateCash()
    {
        ClubDonateData data = Get(lstCash, selectCash);
        if (data == null || OverMax(donatedCash, data.unit, ClubDefine.Donate_CashMax)) return;
        ClubInterface.OnClubDonate(0, data.unit, data.rewardValue1, data.rewardValue2);
    }

    public void OnClose()
    {
        MainUI.InactiveUI<ClubDonateBoxUI>(UI.ClubDonateBoxUI);
    }
}
