/*
 * Shows the club's level line and club points from the club manager, filled once on Init and again
 * whenever Refresh is called.
 */
using UnityEngine;

public class ClubSimplyInfoUI : UIBase
{
    [SerializeField]
    UILabel label_Level;

    [SerializeField]
    UILabel label_ClubPoint;

    ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        Refresh();
    }

    /// <summary>
    /// Below the max level, progress is clubExp minus the current level's accumulated threshold,
    /// shown against the next level's requirement. For example, clubExp 1500, threshold 1200 and
    /// next requirement 500 give 300 of 500. At or above the max level, only the level shows.
    /// </summary>
    public void Refresh()
    {
        if (label_Level != null)
        {
            if (Singleton<ClubLevelUpTBL>.Inst.maxLevel <= clubMgr.clubBase.level)
            {
                UIUtil.SetLabel(label_Level, Manage.Utility.GetStringFormat(970189, clubMgr.clubBase.level));

            }
            else
            {
                ClubLevelUpData curData = ClubLevelUpTBL.GetData(clubMgr.clubBase.level);
                ClubLevelUpData nextData = ClubLevelUpTBL.GetData(clubMgr.clubBase.level + 1);

                long acqExp = clubMgr.clubBase.clubExp - (curData != null ? curData.accLevelupExp : 0);
                long levelUpExp = nextData != null ? nextData.levelUpExp : 0;
                UIUtil.SetLabel(label_Level, Manage.Utility.GetStringFormat(970109, clubMgr.clubBase.level, acqExp, levelUpExp));
            }
        }

        if (label_ClubPoint != null)
        {
            UIUtil.SetLabel(label_ClubPoint, Manage.Utility.GetMoneyText(clubMgr.clubBase.clubPoint, false));
        }
    }
}
