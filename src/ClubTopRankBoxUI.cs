using System.Collections.Generic;
using UnityEngine;
using Unit;

/// <summary>
/// The top club ranking box: a page of ranked clubs and the player's club rank. It opens empty
/// and asks for its page; the reply fills it through Refresh.
/// </summary>
public class ClubTopRankBoxUI : UIBase
{
    public class SetInfo
    {
        public List<Club.ClubRank> lstRanker;
        public int pageNO;
        public int myClubRank;
    }

    [SerializeField] ScrollViewUI unit_ScrollView;
    [SerializeField] UILabel label_MyRank;

    SetInfo setInfo { get; set; }

    public static ClubTopRankBoxUI Open(SetInfo setInfo)
    {
        ClubTopRankBoxUI ui = MainUI.ActiveUI<ClubTopRankBoxUI>(UI.ClubTopRankingBoxUI, new UIResc("Club/BoxUI/ClubTopRankBoxUI"), true, false);
        if (null != ui)
        {
            ui.Apply(setInfo);
            if (setInfo != null && setInfo.lstRanker == null) ClubInterface.OnTopClubRank(setInfo.pageNO);
        }
        return ui;
    }

    /// <summary>Shows a page the server sent, when the box is open.</summary>
    public static void Refresh(SetInfo setInfo)
    {
        ClubTopRankBoxUI ui = MainUI.GetUI<ClubTopRankBoxUI>(UI.ClubTopRankingBoxUI);
        if (null != ui && ui.isActive) ui.Apply(setInfo);
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void Apply(SetInfo setInfo)
    {
        if (setInfo == null) return;
        this.setInfo = setInfo;

        UIUtil.SetLabel(label_MyRank, 0 < setInfo.myClubRank ? setInfo.myClubRank.ToString() : "-");
        if (unit_ScrollView == null) return;
        unit_ScrollView.RemoveAll();
        if (setInfo.lstRanker == null) return;
        foreach (Club.ClubRank rank in setInfo.lstRanker)
        {
            ClubTopRankItemUI item = unit_ScrollView.AddItem<ClubTopRankItemUI>();
            if (item != null) item.Apply(rank);
        }
        unit_ScrollView.Reposition();
    }

    public void OnClickNext() { if (setInfo != null) ClubInterface.OnTopClubRank(setInfo.pageNO + 1); }
    public void OnClickPrev() { if (setInfo != null && 0 < setInfo.pageNO) ClubInterface.OnTopClubRank(setInfo.pageNO - 1); }

    public void OnClose()
    {
        MainUI.InactiveUI<ClubTopRankBoxUI>(UI.ClubTopRankingBoxUI);
    }
}
