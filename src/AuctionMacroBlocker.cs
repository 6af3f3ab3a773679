/*
 * Gates auction actions behind an anti-macro check built on a shared MacroChecker. Init loads its
 * limits from GameCommonTBL, Active switches it on or off, and Action feeds each left-click
 * position to it while it runs and has not flagged a macro. Verify runs a user action directly, or
 * only after the player clears MacroCheckBoxUI, which also restarts the checker. The static On*
 * methods route each call to the singleton instance.
 */
using UnityEngine;

public class AuctionMacroBlocker : Singleton<AuctionMacroBlocker>
{
    #region Field

    public MacroChecker macroChecker = new MacroChecker();

    #endregion Field

    #region Property

    /// <summary>
    /// False once the checker flags a macro, so Action stops feeding clicks until Restart clears
    /// the flag.
    /// </summary>
    public bool isAlive
    {
        get { return (macroChecker.isActive && !macroChecker.isMacro); }
    }

    public int macroCount
    {
        get { return (GameCommonTBL.GetData(GameCommonData.Auction_MacroCount)); }
    }

    /// <summary>
    /// Table value scaled by 10000; a stored 5 gives a threshold of 50000.
    /// </summary>
    public long macroPrice
    {
        get { return (GameCommonTBL.GetData(GameCommonData.Auction_MacroCheckPrice) * 10000); }
    }

    public int capacity
    {
        get { return (GameCommonTBL.GetData(GameCommonData.Auction_MacroListCapacity)); }
    }

    public int expireTime
    {
        get { return (GameCommonTBL.GetData(GameCommonData.Auction_MacroExpireTime)); }
    }

    public int limitClickCount
    {
        get { return (GameCommonTBL.GetData(GameCommonData.Auction_MacroLimitClickCount)); }
    }


    #endregion Property

    #region Value

    #endregion Value

    #region Function

    /// <summary>
    /// Must run before Action or Verify so the checker gets the table limits; each property reads
    /// the table again on every access.
    /// </summary>
    public void Init()
    {
        macroChecker.Setting(macroCount, capacity, expireTime, limitClickCount);
    }

    public void Active(bool value)
    {
        macroChecker.Active(value);
    }

    public void Action()
    {
        if (!isAlive)
            return;

        // GetMouseButtonDown is true only in the frame the left button goes down, so a held button
        // counts once.
        if (Input.GetMouseButtonDown(0))
        {
            macroChecker.Check(new MacroChecker.MacroInputData(Input.mousePosition));

            if (macroChecker.IsMacro())
                Debug.LogError("[Warning] Macros are detected in the auction!!");
        }
    }

    public void Verify(System.Action userAction)
    {
        if (null == userAction)
            return;

        if (!macroChecker.IsMacro())
        {
            userAction();
        }
        else
        {
            MacroCheckBoxUI.Open(delegate ()
            {
                userAction();
                macroChecker.Restart();
            }
            , 933125);
        }
    }

    /// <summary>
    /// Price-based gate that ignores the checker's state: any price at or above macroPrice opens
    /// the check box. With macroPrice 50000, a price of 49999 runs at once and 50000 needs the
    /// code.
    /// </summary>
    public void Verify(System.Action userAction, long price)
    {
        if (null == userAction)
            return;

        if (price < macroPrice)
        {
            userAction();
        }
        else
        {
            MacroCheckBoxUI.Open(delegate ()
            {
                userAction();
                macroChecker.Restart();
            }
            , 933128);
        }
    }

    public static void Initialize()
    {
        Singleton<AuctionMacroBlocker>.Inst.Init();
    }

    public static void OnActive(bool value)
    {
        Singleton<AuctionMacroBlocker>.Inst.Active(value);
    }

    public static void OnAction()
    {
        Singleton<AuctionMacroBlocker>.Inst.Action();
    }

    public static void OnVerify(System.Action userAction)
    {
        Singleton<AuctionMacroBlocker>.Inst.Verify(userAction);
    }

    public static void OnVerify(System.Action userAction, long price)
    {
        Singleton<AuctionMacroBlocker>.Inst.Verify(userAction, price);
    }

    #endregion Function
}
