/*
 * Manages the two panels of the occupy match start screen, a main panel that carries the versus
 * timer and a bottom panel, each loaded from a fixed resource path chosen by UIType. Apply
 * activates and fills both, and has to run before Refresh, because Refresh forwards the countdown
 * to the main panel it stored.
 */
using UnityEngine;

public class ClubOccupyMatchStartSceneUI : UIManager
{
    ClubOccupyMatchStartMainUI              mainUI;
    ClubOccupyMatchStartBotUI               botUI;

    public override void Init()
    {
        // One base slot is reserved per UIType entry before Max, so the enum's integer values
        // serve as slot indices.
        NewBases((int)UIType.Max);
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    #region BASE
    public void Apply()
    {
        mainUI = ActiveSceneUI<ClubOccupyMatchStartMainUI>(UIType.MatchStartMain);
        if( null != mainUI )
        {
            mainUI.Apply();
        }

        botUI = ActiveSceneUI<ClubOccupyMatchStartBotUI>(UIType.MatchStartBot);
        if( null != botUI )
        {
            botUI.Apply();
        }
    }

    public void Refresh( float time )
    {
        mainUI.RefreshVersusTimer( time );
    }

    public T ActiveSceneUI<T>( UIType type ) where T : UIBase
    {
        UIResc resource = GetResc(type);

        T ui = Active<T>( (int)type, resource );
        if ( ui == null )
        {
            // A failed activation is logged and null is returned; Apply then skips that panel's
            // own Apply.
            Debug.LogErrorFormat( "[CLUB] UI Active is failed! ( {0} )", type.ToString() );
        }

        return ui;
    }

    public T InactiveSceneUI<T>( UIType type ) where T : UIBase
    {
        return Inactive<T>( (int)type );
    }

    UIResc GetResc( UIType type )
    {
        switch( type )
        {
        case UIType.MatchStartMain:         return new UIResc("Club/Occupy/ClubOccupyMatchStartMainUI");
        case UIType.MatchStartBot:          return new UIResc("Club/Occupy/ClubOccupyMatchStartBotUI");
        }

        // A type without a path, such as Max, gets a default UIResc.
        return new UIResc();
    }
    #endregion // BASE

    public enum UIType
    {
        MatchStartMain,
        MatchStartBot,

        Max
    }

}
