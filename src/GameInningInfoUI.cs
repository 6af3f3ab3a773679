/*
 * Lights the ball, strike and out indicator toggles from three counts, turning on the first count
 * toggles in each group and turning off the rest.
 */
using UnityEngine;


public class GameInningInfoUI : UIBase
{
    [SerializeField]
    UIToggle[] toggle_Balls = null;

    [SerializeField]
    UIToggle[] toggle_Strikes = null;

    [SerializeField]
    UIToggle[] toggle_Outs = null;


    /// <summary>
    /// UI갱신.
    /// </summary>
    public void Apply(int bCount , int sCount , int oCount) {
        ApplyCount(ref toggle_Balls , bCount);
        ApplyCount(ref toggle_Strikes , sCount);
        ApplyCount(ref toggle_Outs , oCount);
    }

    /// <summary>
    /// A null array is skipped, and so are null entries. With three toggles, a count of 2 turns on
    /// indices 0 and 1, and any count at or above 3 turns on all of them.
    /// </summary>
    void ApplyCount(ref UIToggle[] toggles, int count) {
        if(null != toggles ) {
            for(int i = 0; i < toggles.Length; ++i)
            {
                if(null != toggles[i] )
                    toggles[i].Set(i < count, true);
            }
        }
    }

}
