/*
 * A tab bar for the three season main pages: progress info, records and missions. Each click
 * forwards the chosen Page to onChangePage with forced set to false, so the scene ignores a click
 * on the page already shown. ActivePage only switches the matching toggle on, and the scene's page
 * change then runs from the click handlers.
 */
using UnityEngine;

//-------------------------------------------------------------------
// 시즌 메인 탭
//-------------------------------------------------------------------
public class SeasonMainTabUI : UIBase
{
	/// <summary>
	/// Bound to SeasonMainScene.OnChangePage by SeasonMainSceneUI.ActiveMainTab.
	/// </summary>
	public dgOnChangePage onChangePage;

    /// <summary>
    /// The order of the toggles must match the Page enum: 0 is main info, 1 is record and 2 is
    /// mission.
    /// </summary>
    [SerializeField] private UIToggleGx[] uiToggleTab;
    [SerializeField] private UILabel label_SeasonInfoTab;
    [SerializeField] private UILabel label_SeasonRecordTab;
    [SerializeField] private UILabel label_SeasonMissionTab;

	public override void Init()
    {
        base.Init();
		UIUtil.SetLabel(label_SeasonInfoTab, 911010); // 시즌 진행
		UIUtil.SetLabel(label_SeasonRecordTab, 911011); // 시 즌 기록
		UIUtil.SetLabel(label_SeasonMissionTab, 911012); // 시즌 미션
	}

    public override void Clear()
    {
        base.Clear();
    }

	bool Initialize()
	{
		return true;
	}

	public void OnClickSeasonInfoTab()
	{
		// Only the info tab plays the menu sound here; the record and mission handlers go straight
		// to the page change.
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		OnChangePage(SeasonMainScene.Page.MainInfo);
	}
	public void OnClickSeasonRecordTab()
	{
		OnChangePage(SeasonMainScene.Page.Record);
	}
	public void OnClickSeasonMissionTab()
    {
        OnChangePage(SeasonMainScene.Page.Mission);
	}

	public void OnChangePage(SeasonMainScene.Page selPage)
    {
        Debug.LogFormat("[SEASON] change main page({0})", selPage.ToString());

        if (onChangePage != null)
            onChangePage(selPage, false);
	}

    //===================================================================
    // public
    //===================================================================
    public void ActivePage(SeasonMainScene.Page page)
    {
        // The Page value is used directly as the index, so page must not be None or Max.
        var uiToggle = uiToggleTab[(int)page];
        if (uiToggle != null)
        {
            uiToggle.value = true;
        }
    }
}
