/*
 * Watches taps during a season for macro use. Thresholds come from the common table and are handed
 * to a MacroChecker in Init, Action feeds each left-button press to the checker, and Verify runs a
 * user action at once unless the checker has flagged a macro. In that case it stops the auto
 * player and makes the user pass a check box first. Static wrappers forward every call to the
 * singleton instance.
 */
using UnityEngine;
using Season.App;

using Season;

public class SeasonMacroBlocker : Singleton<SeasonMacroBlocker>
{
    private MacroChecker macroChecker = new MacroChecker();

    public SeasonMacroBlocker() : base() { }

    /// <summary>
    /// True only while the checker is active and has not already flagged a macro, so input stops
    /// being fed once a macro is found.
    /// </summary>
    private bool isAlive { get { return( ( macroChecker.isActive == true && macroChecker.isMacro == false ) ? true : false ); } }


    /// <summary>
    /// Each of these thresholds is read again from the table every time it is used.
    /// </summary>
    private int macroCount { get { return GameCommonTBL.GetData( GameCommonData.Season_MacroCount ); } }

    private int capacity { get { return GameCommonTBL.GetData( GameCommonData.Season_MacroListCapacity ); } }

    private int expireTime { get { return GameCommonTBL.GetData( GameCommonData.Season_MacroExpireTime ); } }

    private int limitClickCount { get { return GameCommonTBL.GetData( GameCommonData.Season_MacroLimitClickCount ); } }


    public void Init()
    {
        macroChecker.Setting( macroCount, capacity, expireTime, limitClickCount );
    }

    public void Active( bool value )
    {
        macroChecker.Active( value );
    }

    public void Action()
    {
        if( isAlive == false )
        {
            return;
        }

        if( Input.GetMouseButtonDown( 0 ) == true )
        {
            macroChecker.Check( new MacroChecker.MacroInputData( Input.mousePosition ) );
            // Detection only logs here; blocking happens later in Verify.
            if( macroChecker.IsMacro() == true )
            {
                Debug.LogError( "[Warning] Macros are detected in the season!!" );
            }
        }
    }

    public void Verify( System.Action userAction )
    {
        if( userAction == null )
        {
            return;
        }

        if( macroChecker.IsMacro() == false )
        {
            userAction();
            return;
        }

        if( Singleton<AutoPlayer>.Inst.isPlaying == true )
        {
            Singleton<AutoPlayer>.Inst.Break();
        }

        // The action runs only after the check box is confirmed, and the checker is restarted
        // after that so later taps are judged afresh.
        MacroCheckBoxUI.Open( () =>
        {
            userAction();
            macroChecker.Restart();
        }, 933167 );
    }

    #region INSTANCE
    public static void Initialize()
    {
        Singleton<SeasonMacroBlocker>.Inst.Init();
    }

    public static void OnActive( bool value )
    {
        Singleton<SeasonMacroBlocker>.Inst.Active( value );
    }

    public static void OnAction()
    {
        Singleton<SeasonMacroBlocker>.Inst.Action();
    }

    public static void OnVerify( System.Action userAction )
    {
        Singleton<SeasonMacroBlocker>.Inst.Verify( userAction );
    }
    #endregion
}
