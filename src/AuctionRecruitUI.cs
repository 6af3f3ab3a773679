/*
 * Drives the recruit screen of the auction: a list of players, a price list for the selected
 * player and a detail panel for one card. Apply wires the child list callbacks and shows the
 * default list. Refresh rewires the same callbacks and shows search results instead. Both select
 * the first row so that its price list loads. Name and detail searches pass through
 * AuctionMacroBlocker.OnVerify before the owner's callbacks run, and they toggle between the
 * search and clear buttons. The owner supplies data through ApplyGoodsList and ApplyPlayerInfo and
 * receives user actions through the public delegate properties.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 이적시장 - 영입
/// </summary>

public class AuctionRecruitUI : UIBase
{
    [SerializeField]
    Unit.StringUIs stringUIs;

    [SerializeField]
    private AuctionPlayerUI uiPlayer;

    [SerializeField]
    private AuctionPlayerValueListUI uiPlayerValueList;

    [SerializeField]
    private AuctionPlayerPriceListUI uiPlayerPriceList;

    [SerializeField]
    private UIButton button_SearchName;

    [SerializeField]
    private UIButton button_SearchClear;

    /// <summary>
    /// Looked up by child name in Init when not already set; SetGoodsDesc checks the tooltip for
    /// null before using it.
    /// </summary>
    private UILabel label_GoodsDesc;
    private ToolTip toolTip_GoodsDesc;

    /// <summary>
    /// Last text typed into the name field, updated by OnInputName and cleared by ResetSearchName;
    /// a name search sends this value.
    /// </summary>
    private string searchName = string.Empty;
    /// <summary>
    /// Holds the record chosen for recruiting while the macro check is pending, so OnPassMacro can
    /// pass it on later.
    /// </summary>
    private Auction.DefaultInfo recruitInfo = new Auction.DefaultInfo();

    // delegate
    public System.Action<int> onClickValueListItem { get; set; }
    public System.Action<Auction.DefaultInfo> onClickPriceListItem { get; set; }
    public System.Action<int, bool> onClickFavorite { get; set; }
    public System.Action<string> onClickSearchName { get; set; }
    public System.Action onClickSearchClear { get; set; }
    public System.Action<Auction.SearchInfo> onClickSearchDetail { get; set; }

    public System.Action<Auction.DefaultInfo> onClickRecruit { get; set; }
    public System.Action onClickRecruitRecord { get; set; }
    public System.Action<int, int, byte> onClickRecruitDetail { get; set; }

    public override void Init()
    {
        base.Init();

        uiPlayer.Init();

        StaticUIs();

        if (null == label_GoodsDesc)
            label_GoodsDesc = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_GoodsDesc");
        if (null == toolTip_GoodsDesc)
            toolTip_GoodsDesc = GameObjectUtil.FindChildComponentByName<ToolTip>(transform, "ToolTip_GoodsDesc");
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void StaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 933002);  // 영입
        Unit.StringUIs.SetLabel(stringUIs, 1, 933056);  // 영입 경매 이용 내역
        Unit.StringUIs.SetLabel(stringUIs, 2, 933154);  // 라인업 보기
        Unit.StringUIs.SetLabel(stringUIs, 3, 933005);  // 기본
        Unit.StringUIs.SetLabel(stringUIs, 4, 933006);  // 종합
        Unit.StringUIs.SetLabel(stringUIs, 5, Config.isCYVERA ? 933134 : 933007);  // 타격
        Unit.StringUIs.SetLabel(stringUIs, 6, 933008);  // 수비
        Unit.StringUIs.SetLabel(stringUIs, 7, 933009);  // 주루
        Unit.StringUIs.SetLabel(stringUIs, 8, 933010);  // 이름 검색
        Unit.StringUIs.SetLabel(stringUIs, 9, 933011);  // 상세 검색
        Unit.StringUIs.SetLabel(stringUIs, 10, 933012);  // 초기화
    }

    /// <summary>
    /// Entry point for the default list: clears the name search, shows the search button and builds
    /// the list from lstPlayerID.
    /// </summary>
    public void Apply(Auction.RecruitInfo recruitInfo)
    {
        uiPlayerValueList.onClickValueListItem = OnClickValueListItem;
        uiPlayerPriceList.onClickPriceListItem = OnClickPriceListItem;
        uiPlayerPriceList.onClickRecruitDetail = OnClickRecruitDetail;

        ResetSearchName();
        SetActiveSearchButton(true);
        ApplyBaseValueList(recruitInfo);
    }

    /// <summary>
    /// Unlike Apply, keeps the typed name and the current search button state, and builds the list
    /// from lstSortByPrice.
    /// </summary>
    public void Refresh(Auction.RecruitInfo recruitInfo)
    {
        uiPlayerValueList.onClickValueListItem = OnClickValueListItem;
        uiPlayerPriceList.onClickPriceListItem = OnClickPriceListItem;
        uiPlayerPriceList.onClickRecruitDetail = OnClickRecruitDetail;

        ApplyValueList(recruitInfo);
    }

    private void ApplyBaseValueList(Auction.RecruitInfo recruitInfo)
    {
        // True selects the description and tooltip for the default list; ApplyValueList passes
        // false for search results.
        SetGoodsDesc(true);

        // 최근 추가한 목록 (추가 기록이 없는 선수)
        if(recruitInfo.lstPlayerID.Count <= 0)
        {
            uiPlayerValueList.Clear();
            uiPlayerPriceList.Clear();

            SetActiveSearchButton(true);

            // With no players, the detail panel is reset, its two action buttons are relabeled,
            // and the card and buttons are hidden.
            uiPlayer.Reset();
            uiPlayer.SetActionButton1Name(933150);
            uiPlayer.SetActionButton2Name(933152);
            uiPlayer.SetActivePlayerAndButton(false);
            return;
        }        

        uiPlayerValueList.ApplyDefaultList(recruitInfo);

        // Layout을 그리고 첫 아이템을 클릭해서 첫 선수 정보 가격 리스트를 출력한다. (UIToggle Event Notify가 뒤늦게 호출됨)
        uiPlayerValueList.uiValueList.list[0].GetComponent<AuctionListItemUI>().OnClickValueListItem();
        uiPlayerValueList.uiValueList.list[0].GetComponent<UIToggle>().value = true;
    }

    private void ApplyValueList(Auction.RecruitInfo recruitInfo)
    {
        SetGoodsDesc(false);

        // 검색 결과
        if (recruitInfo.lstSortByPrice.Count <= 0)
        {
            uiPlayerValueList.Clear();
            uiPlayerPriceList.Clear();

            uiPlayer.Reset();
            uiPlayer.SetActionButton1Name(933150);
            uiPlayer.SetActionButton2Name(933152);
            uiPlayer.SetActivePlayerAndButton(false);
            return;
        }

        uiPlayerValueList.Apply(recruitInfo);

        // Layout을 그리고 첫 아이템을 클릭해서 첫 선수 정보 가격 리스트를 출력한다. (UIToggle Event Notify가 뒤늦게 호출됨)
        uiPlayerValueList.uiValueList.list[0].GetComponent<AuctionListItemUI>().OnClickValueListItem();
        uiPlayerValueList.uiValueList.list[0].GetComponent<UIToggle>().value = true;
    }

    // 가격 목록
    public void ApplyGoodsList(List<Auction.DefaultInfo> lstInfo)
    {
        uiPlayerPriceList.Apply(lstInfo);

        // Selects the first enchant entry, so the list needs at least one item after Apply.
        uiPlayerPriceList.uiEnchantList.list[0].GetComponent<UIToggle>().value = true;
    }

    // 선수정보
    public void ApplyPlayerInfo(bool isFavorite, Auction.DefaultInfo info, Auction.WeeklyPrice weeklyPrice)
    {
        // Returns without changing the panel when no card can be built from the ID, enchant and
        // break value.
        PlayerBase player = PlayerFactory.BuildNewCard(info.playerID, info.enchant, (byte)info.breakValue);
        if (null == player)
            return;

        uiPlayer.SetActivePlayerAndButton(true);
        // The final argument is true only when info.count is positive, and the price comes from
        // info.price.
        uiPlayer.Apply(player, weeklyPrice, AuctionPlayerUI.Type.Favorite, AuctionPlayerUI.Type.Recruit, info.price, 0 < info.count);
    }

    private void Adjust_Favorite(int playerID)
    {
        uiPlayer.Adjust_Favorite(playerID);
    }

    private void OnClickFavorite(int playerNo, bool isFavorite)
    {
        if (null != onClickFavorite)
            onClickFavorite(playerNo, isFavorite);
    }

    private void OnClickValueListItem(int playerID)
    {
        if (null != onClickValueListItem)
            onClickValueListItem(playerID);
    }

    private void OnClickPriceListItem(Auction.DefaultInfo info)
    {
        if (null != onClickPriceListItem)
            onClickPriceListItem(info);
    }

    private void SetGoodsDesc(bool isHotGoods)
    {
        UIUtil.SetLabel(label_GoodsDesc, isHotGoods ? 933156 : 933157);
        if (null != toolTip_GoodsDesc)
            toolTip_GoodsDesc.SetString(isHotGoods ? Manage.Utility.GetStringFormat(933158) : Manage.Utility.GetString(933159));
    }

    // 이름 검색
    public void OnInputName(UIInput input)
    {
        searchName = input.value;
    }

    /// <summary>
    /// Empty names, single-character names and names with disallowed characters each show a
    /// two-second message and return false. The pattern rejects any character outside ASCII
    /// letters, digits and the Hangul range it names, so "Kim7" passes, "Kim Lee" fails on the
    /// space and "a" fails on length.
    /// </summary>
    private bool IsVaildName(string name)
    {
        // 빈 값
        if (string.IsNullOrEmpty(name))
        {
            MessageUI.Active(933061, 2f);
            return false;
        }

        // 2글자 미만
        if (name.Length < 2)
        {
            MessageUI.Active(933061, 2f);
            return false;
        }

        // 허용 문자만 체크
        if (Regex.IsMatch(name, "[^A-Za-z0-9ㄱ-힣]", RegexOptions.IgnoreCase))
        {
            MessageUI.Active(933062, 2f);
            return false;
        }

        return true;
    }

    public void OnClickSearchName()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // The search runs only after the macro check calls OnPassMacroNameSearch, which validates
        // the stored searchName.
        AuctionMacroBlocker.OnVerify(OnPassMacroNameSearch);
    }

    private void OnPassMacroNameSearch()
    {
        if (IsVaildName(searchName))
        {
            // Switching to the clear button marks that a search result is showing;
            // OnClickSearchClear and Apply switch back.
            SetActiveSearchButton(false);
            if (null != onClickSearchName)
                onClickSearchName(searchName);
        }
    }

    public void OnClickDetailSearch()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        AuctionMacroBlocker.OnVerify(OnPassMacroDetailSearch);
    }

    private void OnPassMacroDetailSearch()
    {
        AuctionDetailSearchBoxUI.Open(SearchDetail);
    }

    /// <summary>
    /// Called by the detail search box with the chosen criteria; like a name search, it swaps to
    /// the clear button before notifying the owner.
    /// </summary>
    private void SearchDetail(Auction.SearchInfo info)
    {
        SetActiveSearchButton(false);
        if (null != onClickSearchDetail)
            onClickSearchDetail(info);
    }

    public void OnClickSearchClear()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActiveSearchButton(true);

        if (null != onClickSearchClear)
            onClickSearchClear();
    }

    /// <summary>
    /// Exactly one of the search and clear buttons is visible.
    /// </summary>
    public void SetActiveSearchButton(bool isActive)
    {
        UIUtil.SetActive(button_SearchName, isActive);
        UIUtil.SetActive(button_SearchClear, !isActive);
    }

    public void ResetSearchName()
    {
        // The input is found by child name on every call, and both its text and searchName are
        // emptied.
        UIInput ui_input = GameObjectUtil.FindChildComponentByName<UIInput>(transform, "Input_Name");
        ui_input.value = string.Empty;
        searchName = string.Empty;
    }

    public void SetSearchName(string name)
    {
        // Only the input text is set; searchName is left unchanged.
        UIInput ui_input = GameObjectUtil.FindChildComponentByName<UIInput>(transform, "Input_Name");
        ui_input.value = name;
    }

    public void OnClickLineupView()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        AuctionLineupViewBoxUI.Open(LineupView.ContentsType.Auction);
    }

    // 영입 경매 이용내역
    public void OnClickRecruitRecord()
    {
        if (null != onClickRecruitRecord)
            onClickRecruitRecord();
    }

    // 영입
    private void OnClickRecruit(Auction.DefaultInfo info)
    {
        recruitInfo.Clear();
        recruitInfo.Copy(info);

        // The owner is told only if the macro check passes, and then receives the held recruitInfo
        // rather than the original info.
        AuctionMacroBlocker.OnVerify(OnPassMacro);
    }

    private void OnPassMacro()
    {
        if (null != onClickRecruit)
            onClickRecruit(recruitInfo);
    }

    private void OnClickRecruitDetail(int playerID, int enchant, byte breakValue)
    {
        // Any earlier Auction_Favorite registration is removed first, leaving one refresh entry
        // that calls Adjust_Favorite with this playerID for RefreshType.Auction_Favorite.
        RefreshUI.Remove("Auction_Favorite");
        RefreshUI.Register<int>("Auction_Favorite", RefreshType.Auction_Favorite, Adjust_Favorite, playerID, true);
        if (null != onClickRecruitDetail)
            onClickRecruitDetail(playerID, enchant, breakValue);
    }
}
