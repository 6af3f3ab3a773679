/*
 * Counts observers by link type into three labels and hides itself when there are none.
 */
using Match;
using UILib;
using UnityEngine;

/// <summary>
/// 관전 인원 UI
/// </summary>
public class WatchNumberUI : UIBase
{
    [SerializeField] private UILabel label_MyTeam;
    [SerializeField] private UILabel label_OtherTeam;
    [SerializeField] private UILabel label_NormalTeam;

    public override void Init()
    {
        base.Init();
    }

    public void Apply(WatcherInfo info)
    {
        if (info != null)
        {
            UIUtil.SetActive(gameObject, (info.lstObservers.Count > 0) ? true : false);
            if (info.lstObservers.Count > 0)
            {
                int[] users = new int[3];

                // linkType is used as an index into a three-slot array, so it must be 0 to 2;
                // observers with link types 0, 0 and 2 give counts 2, 0 and 1.
                for(int i = 0; i < info.lstObservers.Count; i++)
                {
                    users[(int)info.lstObservers[i].linkType]++;
                }

                UIUtil.SetLabel(label_MyTeam, users[0]);
                UIUtil.SetLabel(label_OtherTeam, users[1]);
                UIUtil.SetLabel(label_NormalTeam, users[2]);
            }
        }
    }
}
