/// <summary>
/// Holds the two panels of the result screen, the title bar and the result view. Init creates both
/// in slots 0 and 1 (the UI enum values) and hides them. ActiveResultView hides everything, shows
/// and fills the title, then shows and fills the result view.
/// </summary>
public class TurnVersusResultUI : UIManager
{
    public enum UI
    {
        None = -1,
        TurnVersusTitle,
        ResultView,

        Max,
    }

    public TurnVersusMatchResultTitleUI uiTopTile       { get; private set; }
    public TurnVersusMatchResultViewUI  uiResultView    { get; private set; }

    public override void Init()
    {
        // Allocates two slots, one for each UI enum entry between None and Max.
        NewBases(2);

        base.Init();
        uiTopTile           = this.Active<TurnVersusMatchResultTitleUI>((int)TurnVersusResultUI.UI.TurnVersusTitle,   new UIResc("TurnVersusMatchResultTitleUI"), null);
        uiResultView        = this.Active<TurnVersusMatchResultViewUI>((int)TurnVersusResultUI.UI.ResultView,         new UIResc("TurnVersusMatchResultViewUI"), null);
        
        SetActiveAll(false);
    }

    public override void Clear()
    {
        uiTopTile   = null;
        uiResultView = null;
        
        base.Clear();
    }

    private void ActiveTopTitle(TurnVersusManager turnVsMgr)
    {
        if(null != uiTopTile)
        {
            uiTopTile.SetActive(true);
            uiTopTile.Apply(turnVsMgr);
        }
    }
    /// <summary>
    /// Returns false only when the result view panel is missing. The title is shown even then, if
    /// it exists.
    /// </summary>
    public bool ActiveResultView(TurnVersusManager turnVsMgr)
    {
        SetActiveAll(false);
        ActiveTopTitle(turnVsMgr);

        if(null != uiResultView)
        {
            uiResultView.SetActive(true);
            uiResultView.Apply(turnVsMgr);

            return true;
        }
        else
            return false;
    }
}
