/*
 * Draws one entry of the stadium filter list. Apply stores the stadium ID, marks the entry
 * selected when the ID equals the current selection, and colors the name label to match. A click
 * plays a select sound, runs the base behaviour, then reports the stored ID through onClickFilter.
 */
using UnityEngine;

public class ClubOccupyStadiumFilterItemUI : FrameFilterSortItem
{
    #region serialize variables
    #endregion

    #region private variables
    /// <summary>
    /// Stadium ID for this entry, set by Apply and sent back on click.
    /// </summary>
    int										uID					= 0;
    #endregion

    #region interface delegate variables
    public System.Action<int>               onClickFilter       = null;
    #endregion

    #region public override method
    public override void Init()
    {
        base.Init();
    }

    public override void OnPressItem()
    {
        base.OnPressItem();
    }

    public override void OnReleaseItem()
    {
        base.OnReleaseItem();
    }

    public override void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        base.OnClickItem();

        if(null != onClickFilter)
            onClickFilter(uID);
    }

    protected override void SetColors()
    {
        base.SetColors();
    }

    protected override UIColor GetColorByLabel(SelectType selType)
    {
        return base.GetColorByLabel(selType);
    }

    protected override UIColor GetColorBySpriteBG(SelectType selType)
    {
        return base.GetColorBySpriteBG(selType);
    }
    #endregion

    #region interface method
    public void Apply(int _uID, int _sel)
    {
        uID = _uID;

        // The selection state is set only here, so the entry keeps its color until Apply runs
        // again.
        if(_sel == uID)
            currSelType = SelectType.Select;
        else
            currSelType = SelectType.Default;

        // 텍스트 셋팅
        UIUtil.SetLabel(label_Name, GetString());
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
    }

    string GetString()
    {
        return Club.Utility.GetStadiumName(uID);
    }
    #endregion

    #region private method
    #endregion
}
