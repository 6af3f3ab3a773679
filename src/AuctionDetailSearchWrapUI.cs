/*
 * Builds three centering scroll lists that serve as auction search filters: player type, year and
 * team. Each list is filled from a min/max ID range read from the search table, with items taken
 * from one shared object pool. Items are named by their zero-padded value, so SortAlphabetically
 * puts them in numeric order. When a list settles on a child, that child's value goes out through
 * the matching onCenter delegate. The team list can be narrowed to one league by two toggles;
 * CheckToggle chooses between rebuilding all teams and RefreshTeam, and selectLeague records the
 * choice. Init must run before any SetWrap call, because every list draws from goPool.
 */
using Unit;
using Log;
using Manage;
using System.Collections.Generic;
using UnityEngine;
using Utility = Manage.Utility;

public class AuctionDetailSearchWrapUI : UIBase
{
    // search wrap
    [SerializeField] UIWrapContent wrap_Type;
    [SerializeField] UIWrapContent wrap_Year;
    [SerializeField] UIWrapContent wrap_Team;

    // team
    [SerializeField] UIScrollView sv_Team;
    [SerializeField] UIGrid grid_Team;
    [SerializeField] UIToggle toggle_AL;
    [SerializeField] UIToggle toggle_NL;

    // GameObject
    [SerializeField] GameObject projectCYVERA_goTeam;          // cyvera 전용 팀
    [SerializeField] GameObject projectOther_goTeam;        // cyvera 제외 팀

    // center
    public dgOnUIEventArg1                      onCenterType    { get; set; }
    public dgOnUIEventArg1                      onCenterYear    { get; set; }
    public dgOnUIEventArg1                      onCenterTeam    { get; set; }

    // type
    private List<AuctionDetailSearchListItemUI> typeObjectList  = new List<AuctionDetailSearchListItemUI>();

    /// <summary>
    /// While true, SetWrapTeam skips resetting the team scroll view; the first SetWrapTeam call
    /// sets it false, so each later rebuild re-centers the content pivot and resets the scroll
    /// position.
    /// </summary>
    public bool isFirstSort = true;

    #region Life Cycle

    public GameObjectPool goPool { get; private set; }

    public override void Init()
    {
        base.Init();

        // Shared pool of list item instances made from the loaded prefab; the type, year and team
        // wraps all take their children from it.
        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("PlayerRecruit/AuctionDetailSearchListItemUI")), 30, 30);
    }

    public override void Clear()
    {
        base.Clear();

        typeObjectList.Clear();
    }

    public void SetWrapType()
    {
        int stringIDMin, stringIDMax;
        // If the table has no "PlayerKind" row, both bounds stay 0, so the loop tries only kind ID
        // 0 and adds an item only if that kind exists.
        GetTBLValue("PlayerKind", out stringIDMin, out stringIDMax);

        // Kind IDs in the range that have no table data are skipped, so gaps in the range leave no
        // empty items.
        for (int stringID = stringIDMin; stringID <= stringIDMax; stringID++)
        {
            PlayerDefineKindData tblKind = PlayerDefineKindTBL.GetKindData(stringID);
            if (tblKind != null)
            {
                GameObject goItem = goPool.AddChild(wrap_Type.gameObject);

                if (null != goItem)
                {
                    SetListItem(goItem, tblKind.kindID, Utility.GetString(tblKind.stringID));

                    AuctionDetailSearchListItemUI group = goItem.GetComponent<AuctionDetailSearchListItemUI>();

                    if (null != group)
                        typeObjectList.Add(group);
                }
            }
        }

        wrap_Type.GetComponent<UICenterOnChild>().onCenter = SelectType;

        // Sorting by the padded names puts the kinds in ascending ID order.
        wrap_Type.SortAlphabetically();
    }

    public void SetWrapYear()
    {
        int stringIDMin, stringIDMax;
        GetTBLValue("Year", out stringIDMin, out stringIDMax);

        // The year list starts with an "all" entry whose value is 0 and whose name "0" sorts ahead
        // of every padded year.
        SetFirstListItem(wrap_Year.gameObject);

        // Every ID in the range becomes an item without a table lookup; a range of 10 to 12 gives
        // items named "0010", "0011" and "0012" after the "all" entry.
        for (int stringID = stringIDMin; stringID <= stringIDMax; stringID++)
        {
            GameObject goItem = goPool.AddChild(wrap_Year.gameObject);

            if (null != goItem)
                SetListItem(goItem, stringID, stringID.ToString());
        }

        wrap_Year.GetComponent<UICenterOnChild>().onCenter = SelectYear;

        wrap_Year.SortAlphabetically();
    }

    public void SetWrapTeam()
    {
        // Rebuilding the full list means no league filter: selectLeague goes back to 0 and both
        // league toggles are switched on.
        selectLeague = 0;
        toggle_AL.value = true;
        toggle_NL.value = true;
        int stringIDMin, stringIDMax;
        GetTBLValue("Team", out stringIDMin, out stringIDMax);

        // Kept so that the list can be centered on the "all" entry once the team items are sorted.
        GameObject goCenterTeam = SetFirstListItemForTeam(wrap_Team.gameObject);

        grid_Team.Reposition();

        for (int stringID = stringIDMin; stringID <= stringIDMax; stringID++)
        {
            TeamGroupData tblObj = Utility.GetTeamGroupData(stringID);

            if (tblObj != null)
            {
                GameObject goItem = goPool.AddChild(wrap_Team.gameObject);

                if (null != goItem)
                {
                    // Only these Config flags label the item. Under the CYVERA flag the short name
                    // comes from the GetString overload with a second argument of 1, and with
                    // neither flag set SetListItem is not called for the item.
                    if (Config.isSYVIZO || Config.isCPBL)
                    {
                        SetListItem(goItem, tblObj.teamGroupNo, Utility.GetString(tblObj.teamNameShortNo));
                    }
                    else if (Config.isCYVERA)
                    {
                        SetListItem(goItem, tblObj.teamGroupNo, Utility.GetString(tblObj.teamNameShortNo, 1));
                    }
                }
            }
            // The grid is repositioned after each ID in the range, including IDs that have no team
            // data.
            grid_Team.Reposition();
        }

        // On rebuilds after the first, the scroll view is reset, its pivot is moved to center, and
        // it is reset again so the position is worked out with the new pivot.
        if (!isFirstSort)
        {
            sv_Team.ResetPosition();
            sv_Team.contentPivot = UIWidget.Pivot.Center;
            sv_Team.ResetPosition();
        }

        wrap_Team.SortAlphabetically();
        wrap_Team.GetComponent<UICenterOnChild>().onCenter = SelectTeam;

        // The list comes to rest on the "all" item rather than on a team.
        wrap_Team.GetComponent<UICenterOnChild>().CenterOn(goCenterTeam.transform);

        isFirstSort = false;

        // CYVERA shows its own team object. SYVIZO and CPBL show the other one.
        if (Config.isSYVIZO || Config.isCPBL)
        {
            UIUtil.SetActive(projectCYVERA_goTeam, false);
            UIUtil.SetActive(projectOther_goTeam, true);
        }
        else if (Config.isCYVERA)
        {
            UIUtil.SetActive(projectCYVERA_goTeam, true);
            UIUtil.SetActive(projectOther_goTeam, false);
        }
    }

    /// <summary>
    /// Each type item is blinded when the callback returns true for its value; with a null callback
    /// every item is set unblinded.
    /// </summary>
    public void AdjustWrapType(dgOnPlayerSearchBlindTypeCheck onCheckBlindKind)
    {
        if (typeObjectList == null) return;

        for (int iPos = 0; iPos < typeObjectList.Count; iPos++)
        {
            bool isBlind    = onCheckBlindKind != null ? onCheckBlindKind(typeObjectList[iPos].value) : false;
            typeObjectList[iPos].SetBlind(isBlind);
        }
    }

    #endregion

    #region Center Callback

    /// <summary>
    /// The three Select handlers are called by UICenterOnChild with the child now centered, and
    /// they pass that item's value (a kind ID, year or team group number, or 0 for "all") to their
    /// delegate when a listener is set.
    /// </summary>
    private void SelectType(GameObject center)
    {
        var option = center.GetComponent<AuctionDetailSearchListItemUI>();

        if (onCenterType != null)
            onCenterType.Invoke(option.value);
    }

    private void SelectYear(GameObject center)
    {
        var option = center.GetComponent<AuctionDetailSearchListItemUI>();

        if (onCenterYear != null)
            onCenterYear.Invoke(option.value);
    }

    private void SelectTeam(GameObject center)
    {
        var option = center.GetComponent<AuctionDetailSearchListItemUI>();

        if (onCenterTeam != null)
            onCenterTeam.Invoke(option.value);
    }

    #endregion

    /// <summary>
    /// Adds the "all" entry, with value 0, name "0" and its label taken from string 900401.
    /// </summary>
    void SetFirstListItem(GameObject root)
    {
        GameObject goAll = goPool.AddChild(root);

        if (null != goAll)
        {
            goAll.name = "0";

            AuctionDetailSearchListItemUI obj = goAll.GetComponent<AuctionDetailSearchListItemUI>();

            if (null != obj)
                obj.Apply(0, Utility.GetString(900401));
        }
    }

    /// <summary>
    /// Adds the same "all" entry as SetFirstListItem but returns its GameObject so the team list
    /// can be centered on it; it returns null when the pool gives no object.
    /// </summary>
    GameObject SetFirstListItemForTeam(GameObject root)
    {
        GameObject goAll = goPool.AddChild(root);

        if (null != goAll)
        {
            goAll.name = "0";

            AuctionDetailSearchListItemUI obj = goAll.GetComponent<AuctionDetailSearchListItemUI>();

            if (null != obj)
                obj.Apply(0, Utility.GetString(900401));

            return obj.gameObject;
        }
        return null;
    }

    void SetListItem(GameObject go, int value, string name)
    {
        // Padding to four digits makes name order match numeric order, so 7 becomes "0007" and
        // sorts before 12 as "0012". Values of 10000 or more get five digits and no longer follow
        // this order.
        go.name = value.ToString(("0000"));

        AuctionDetailSearchListItemUI obj = go.GetComponent<AuctionDetailSearchListItemUI>();

        if (null != obj)
            obj.Apply(value, name);
    }

    /// <summary>
    /// Overload used by the league-filtered team list that also passes the team's league to the
    /// item.
    /// </summary>
    void SetListItem(GameObject go, int value, int league, string name)
    {
        go.name = value.ToString(("0000"));

        AuctionDetailSearchListItemUI obj = go.GetComponent<AuctionDetailSearchListItemUI>();

        if (null != obj)
            obj.Apply(value, league, name);
    }

    /// <summary>
    /// Reads the min and max ID of the named search table row; both stay 0 when the row is missing.
    /// </summary>
    void GetTBLValue(string tblName, out int min, out int max)
    {
        min = 0;
        max = 0;

        var tbl = MarketSearchTBL.GetData(tblName);

        if (tbl != null)
        {
            min = tbl.minRange;
            max = tbl.maxRange;
        }
    }

    /// <summary>
    /// Is 0 while all teams are listed; otherwise it holds the league passed to RefreshTeam: 1 for
    /// the AL toggle, 2 for NL.
    /// </summary>
    public int selectLeague { get; private set; }
    public void OnClickAL()
    {
        CheckToggle(toggle_AL, toggle_NL, 1, 2);
    }
    public void OnClickNL()
    {
        CheckToggle(toggle_NL, toggle_AL, 2, 1);
    }

    /// <summary>
    /// Reads both toggles' current states after a click and handles four cases. The both-off case
    /// keeps a league chosen. Both on rebuilds the full list through SetWrapTeam. Only the clicked
    /// toggle on filters to its league, and only the other one on filters to the other league. For
    /// example, OnClickAL with AL on and NL off calls RefreshTeam with league 1.
    /// </summary>
    private void CheckToggle(UIToggle select, UIToggle other, int selectLeague, int otherLeague)
    {
        //AL or NL toggle CHK Box라서 강제적으로 isOn을 판단
        if (select.value == false && other.value == false)
        {
            //둘다 off상태인데 클릭한경우 select토글 on
            select.value = true;
            return;
        }

        if (select.value == true && other.value == true)
        {
            // goPool.Remove on the wrap comes first, as in RefreshTeam, so the rebuilt list is not
            // added beside the old items.
            goPool.Remove(wrap_Team.gameObject);
            SetWrapTeam();
            return;
        }

        if (select.value == true && other.value == false)
        {
            RefreshTeam(wrap_Team.gameObject, selectLeague);
            return;
        }

        if (select.value == false && other.value == true)
        {
            RefreshTeam(wrap_Team.gameObject, otherLeague);
            return;
        }
    }

    /// <summary>
    /// Rebuilds the team list with only the given league's teams, behind a fresh "all" entry. The
    /// teams come from TeamGroupTBL rather than the ID range and are labelled with the short-name
    /// overload taking 1. The league is recorded in selectLeague, and the list then centers on the
    /// "all" item.
    /// </summary>
    private void RefreshTeam(GameObject obj, int league)
    {
        selectLeague = league;
        goPool.Remove(obj);

        GameObject goCenterTeam = SetFirstListItemForTeam(obj);

        grid_Team.Reposition();

        List<TeamGroupData> tblList = TeamGroupTBL.GetTeamListByLeague(league);
        foreach (var data in tblList)
        {
            GameObject goItem = goPool.AddChild(obj);

            if (null != goItem)
            {
                SetListItem(goItem, data.teamGroupNo, data.teamLeague, Utility.GetString(data.teamNameShortNo, 1));
            }
            grid_Team.Reposition();
        }

        sv_Team.contentPivot = UIWidget.Pivot.Center;
        sv_Team.ResetPosition();

        wrap_Team.SortAlphabetically();
        wrap_Team.GetComponent<UICenterOnChild>().onCenter = SelectTeam;

        wrap_Team.GetComponent<UICenterOnChild>().CenterOn(goCenterTeam.transform);
    }
}
