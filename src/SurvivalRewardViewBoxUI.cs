/*
 * Popup showing the survival rank reward list. The static Open creates or activates it through
 * MainUI and refreshes the list, while Refresh and Close act only on an instance MainUI already
 * holds. Init gives the list its title, empty-list text and a rank comparer. Both OK and close
 * hide the box instead of destroying it.
 */
using UnityEngine;

public class SurvivalRewardViewBoxUI : UIBase
{
    [SerializeField] private SurvivalRankRewardListUI uiRankRewardList = null;

	//===============================================================================
    // 生成
    //===============================================================================
	public static SurvivalRewardViewBoxUI Open(int rankNo)
    {
    	// When MainUI cannot supply the box, Open returns null and nothing is refreshed.
    	var ui = MainUI.ActiveUI<SurvivalRewardViewBoxUI>(UI.SurvivalRewardViewBoxUI, new UIResc("Survival/BoxUI/SurvivalRewardViewBoxUI"), true, false);
        if (null != ui)
        {
            ui.Apply(rankNo);
        }

        return ui;
    }

    //===============================================================================
    // 再読み込み
    //===============================================================================
	public static void Refresh()
    {
		var ui = MainUI.GetUI<SurvivalRewardViewBoxUI>(UI.SurvivalRewardViewBoxUI);
		if(null != ui)
        {
			ui.RefreshUI();
		}
	}

    //===============================================================================
    // 削除
    //===============================================================================
	public static void Close()
    {
		var ui = MainUI.GetUI<SurvivalRewardViewBoxUI>(UI.SurvivalRewardViewBoxUI);
		if(null != ui)
        {
			ui.OnClose();
		}
	}

    public override void Init()
    {
        base.Init();

        if (null != uiRankRewardList)
        {
            uiRankRewardList.SetTitle(929528);
            uiRankRewardList.SetNullText(929755);
            uiRankRewardList.onSorting = this.Sorting;
        }

        SetStaticUI();
    }

    public override void Clear()
    {
        // The reward list is cleared before the base Clear runs.
        uiRankRewardList.Clear();
        base.Clear();
    }

    /// <summary>
    /// Shut requests go through OnClose, so they play the cancel sound and hide the box, then
    /// report true.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "LabelGx_TopRankDesc",   917101);
        UIUtil.SetLabel(transform, "LabelGx_TopRewardDesc", 917102);
        UIUtil.SetLabel(transform, "LabelGx_ButtonOK",      917103);
    }

    public void Apply(int rankNo) 
    {
        SetRankRewardList();
    }

    public void RefreshUI()
    {
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    /// <summary>
    /// Plays the Ok sound itself, unlike the rank view box, whose OnOK hides the box silently.
    /// </summary>
    public void OnOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SetActive(false);
    }


    private void SetRankRewardList() 
    {
        if (null != uiRankRewardList)
        {
            uiRankRewardList.Apply();
        }
    }

    /// <summary>
    /// Orders rows by rank through SurvivalRankRewardData.CompareByRank. Init assigns it as the
    /// list's onSorting.
    /// </summary>
    private int Sorting(SurvivalRankRewardData lsb, SurvivalRankRewardData rsb)
    {
        return SurvivalRankRewardData.CompareByRank(lsb, rsb);
    }



    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }
}
