/*
 * Popup for the pitch-type filter. Init initialises each item and sends its clicks through
 * OnClickType to onClickType. Apply shows the popup and hands the selected PitchDetailType list to
 * every item.
 */
using Manage;
using Unit;
using System;
using UnityEngine;

public class AuctionFilterPitchPopUI : UIBase
{
    public Action<PlayerDefinePitch.PitchDetailType>    onClickType;
    [SerializeField]    FilterPitchItemUI[]             pitchs;


    #region Life Cycle

    public override void Init()
    {
        base.Init();

        if (pitchs != null && 0 < pitchs.Length) {
            foreach (var pitch in pitchs) {
                pitch.Init();
                pitch.onClickType = OnClickType;
            }
        }

        SetStaticUI();
    }
    #endregion

    #region Apply

    /// <summary>
    /// Takes PitchTerms directly with no null check, so callers must pass non-null terms whenever
    /// items exist.
    /// </summary>
    public void Apply(PlayerFilterTerms.PitchTerms terms)
    {
        SetActive(true);

        if (pitchs != null && 0 < pitchs.Length) {
            foreach(var item in pitchs) {
                item.Apply(terms.lstTypes);
            }
        }
    }
    #endregion

    #region OnClick

    public void OnClickType(PlayerDefinePitch.PitchDetailType type)
    {
        if (onClickType != null)
            onClickType(type);
    }

    #endregion

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "LabelGx_Title", E_StringTBL.Market_Filter_IconicPitch);
        UIUtil.SetLabel(transform, "LabelGx_DetailDesc", E_StringTBL.Market_FilterNote_Pitch);
        UIUtil.SetLabel(transform, "LabelGx_PitchDesc", E_StringTBL.Market_FilterPitch);
    }
}
