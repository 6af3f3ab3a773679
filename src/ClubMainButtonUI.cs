using UnityEngine;

/// <summary>
/// The action buttons of the club main screen (attendance, missions, donation); Apply sets up
/// each of them for the current club state.
/// </summary>
public class ClubMainButtonUI : UIBase
{
    public void Apply()
    {
        foreach (ClubMainActiveButtonUI button in GetComponentsInChildren<ClubMainActiveButtonUI>(true))
        {
            button.Init();
            button.Apply();
        }
    }

    public void Refresh()
    {
        foreach (ClubMainActiveButtonUI button in GetComponentsInChildren<ClubMainActiveButtonUI>(true))
            button.Refresh();
    }
}
