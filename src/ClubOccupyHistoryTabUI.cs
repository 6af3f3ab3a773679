/*
 * Drives the two tabs of the occupy history view. Apply stores which page is showing (1 for the
 * previous page, 0 for the current one) and sets the title from a turning count. The Prev and Next
 * handlers then either raise onClickPage with the target page index or show a message when that
 * page is already on screen.
 */
using UnityEngine;

public class ClubOccupyHistoryTabUI : UIBase
{
    [SerializeField]
    private UIButtonEx button_Prev;
    [SerializeField]
    private UIButtonEx button_Next;
    [SerializeField]
    private UILabel label_Name;

    private int pageIdx = 0;

    private bool isPrev => pageIdx == 1 ? true : false;
    public System.Action<int> onClickPage;

    public void Apply(bool isPrevPage, int turningCount)
    {
        if(isPrevPage)
            pageIdx = 1;
        else
            pageIdx = 0;

        SetName(turningCount);
    }

    public void SetName(int turningCount)
    {
        // A positive count is formatted into the title string, and zero or a negative count falls
        // back to a fixed string.
        if(0 < turningCount)
            UIUtil.SetLabel(label_Name, Manage.Utility.GetStringFormat(970365, turningCount));
        else
            UIUtil.SetLabel(label_Name, 970796);
    }

    public void OnClickPrev()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (pageIdx == 1)
        {
            MessageUI.Active(970778);
            return;
        }

        if (onClickPage != null)
            onClickPage(1);
    }
    public void OnClickNext()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (pageIdx == 0)
        {
            MessageUI.Active(970778);
            return;
        }

        if (onClickPage != null)
            onClickPage(0);
    }
}
