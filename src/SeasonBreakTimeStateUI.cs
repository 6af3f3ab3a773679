/*
 * Shows the break-time state panel: the title is the name of the current series, a round line
 * shows the rest text framed by dashes, and the emblem uses the rest atlas entry or is hidden when
 * that entry cannot be set.
 */
using UnityEngine;

public class SeasonBreakTimeStateUI : UIBase, SeasonStateInfoUI.IAction
{
    [SerializeField]
    private UILabel label_SeasonTitle;
    [SerializeField]
    private UILabel label_RoundNumber;
    [SerializeField]
    private UILabel label_ButtonName;
    [SerializeField]
    private UISprite sprite_Emblem;

    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel( label_ButtonName, 911179 );    // 시즌 진행
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        SetSeriesName( seasonMgr.seriesType );
        SetEventEmblem();
    }

    public void Refresh()
    {

    }

    private void SetSeriesName( SeasonSeries series )
    {

        UIUtil.SetLabel( label_SeasonTitle, Season.App.Utility.GetSeasonSeriesName( series ) );
        // The rest string is placed between dash runs, for example "--- text ---".
        UIUtil.SetLabel( label_RoundNumber, string.Format( "--- {0} ---", Manage.Utility.GetString( 911064 ) ) );     // 휴식
    }

    private void SetEventEmblem()
    {
        // If the atlas entry cannot be applied, the sprite is hidden instead of showing stale art.
        if( Manage.Utility.SetEventEmblemAtlas( sprite_Emblem, "BG_REST" ) == false )
        {
            UIUtil.SetActive( sprite_Emblem, false );
        }
    }
}
