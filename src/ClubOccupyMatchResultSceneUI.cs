/*
 * Hosts the occupy match result screen. Apply first fills the top bar from the Occupy entry for
 * the stadium the club submitted to, then hands the same OccupyManager to the result view. The
 * view's button callbacks are rewired to this class on each Apply and forwarded through its own
 * public delegates, so a caller only sets onClickGameRecord and onClickNext here.
 */
using System;
using Club;

public class ClubOccupyMatchResultSceneUI : UIBase
{
    #region EDITIOR

    [UnityEngine.SerializeField]
    ClubOccupyMatchResultViewUI         uiView;

    [UnityEngine.SerializeField]
    ClubOccupyFieldTopBarUI             uiTopBar;

    #endregion    // EDITOR

    #region DELEGATE

    public Action                       onClickGameRecord;

    public Action                       onClickNext;

    #endregion    // DELEGATE

    #region OVERRIDE

    public override void Init()
    {
        base.Init();

        if( null != uiView )
        {
            uiView.Init();
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    #endregion    // OVERRIDE

    #region BASE

    public void Apply(OccupyManager occupyMgr)
    {
        SetTopBar(occupyMgr);
        SetResultView(occupyMgr);
    }

    void SetTopBar(OccupyManager occupyMgr)
    {
        // The top bar is skipped without error when the bar, myClub or the Occupy entry found by
        // submitStadiumID is missing.
        if( null == uiTopBar )
            return;

        if( null == occupyMgr.myClub )
            return;

        Occupy occupy = occupyMgr.At( occupyMgr.myClub.submitStadiumID );
        if( null == occupy )
            return;

        uiTopBar.Apply_Result( occupy.turningCount, 970646, occupyMgr.myClub.submitStadiumID );
    }

    void SetResultView(OccupyManager occupyMgr)
    {
        if( null == uiView ) 
            return;

        // Callbacks are set before uiView.Apply, so they are in place once the view is filled.
        uiView.onClickGameRecord    = OnClickGameRecord;
        uiView.onClickNext          = OnClickNext;
        uiView.Apply( occupyMgr );
    }

    #endregion    // BASE

    #region CALLBACK

    void OnClickGameRecord()
    {
        // The forwarders invoke a delegate only when a caller has assigned one; otherwise the
        // click does nothing.
        if( null != onClickGameRecord )
            onClickGameRecord();
    }

    void OnClickNext()
    {
        if( null != onClickNext )
            onClickNext();
    }

    #endregion    // CALLBACK
}
