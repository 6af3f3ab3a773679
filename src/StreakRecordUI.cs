/*
 * Shows a player's ongoing streak count for one record type, using text specific to that type. It
 * hides itself when there is no player or no ongoing streak, and forwards clicks to onClick.
 */
using UnityEngine;

public class StreakRecordUI : UIBase
{
    public delegate void dgOnClick();
    public dgOnClick onClick;

    [SerializeField]
    UILabel label_Record;
    /// <summary>
    /// Records whether the last Apply found an ongoing streak; Init resets it.
    /// </summary>
    bool isActive = false;
    int[] limitCount;

    public override void Init()
    {
        isActive = false;

        limitCount = new int[10];
        limitCount[0] = 2;
        limitCount[1] = 3;
        limitCount[2] = 3;
        limitCount[3] = 3;
        limitCount[4] = 3;
        limitCount[5] = 3;
        limitCount[6] = 3;
        limitCount[7] = 2;
        limitCount[8] = 3;
        limitCount[9] = 3;

        base.Init();
    }

    public void Apply(Match.Player player, StreakRecord.Type type)
    {

        // Reset first, so a null player or an ongoing count of 0 leaves isActive false and hides
        // the panel.
        isActive = false;
        if (player != null)
        {
            StreakRecord.Value nowValue = player.recorder.GetRecord(type);
            // Only a positive ongoing count fills the label and shows it.
            if (nowValue.ongoing > 0)
            {
                isActive = true;
                SetLabel(nowValue, type);
            }
        }

        SetActive(isActive);
    }

    void SetLabel(StreakRecord.Value value, StreakRecord.Type type)
    {
        int label = 0;
        // Each record type has its own format string ID; an unlisted type leaves the ID at 0.
        switch (type)
        {
            case StreakRecord.Type.Bat_Hit: label = 910355; break;
            case StreakRecord.Type.Bat_Homerun: label = 910356; break;
            case StreakRecord.Type.Game_Hit: label = 910357; break;
            case StreakRecord.Type.Game_Homerun: label = 910358; break;
            case StreakRecord.Type.Game_Steal: label = 910359; break;
            case StreakRecord.Type.Game_RBI: label = 910360; break;
            case StreakRecord.Type.Game_Runs: label = 910361; break;
            case StreakRecord.Type.Bat_Strikeout: label = 910362; break;
            case StreakRecord.Type.Bat_Out: label = 910363; break;
            case StreakRecord.Type.Game_QS: label = 910364; break;
        }
        // The ongoing count is passed as text, e.g. a value of 4 is inserted as "4" into the
        // formatted string.
        UIUtil.SetLabel(label_Record, Manage.Utility.GetStringFormat(label, value.ongoing.ToString()));
    }

    public void OnClick()
    {
        if (onClick != null)
            onClick();
    }
}
