/*
 * Acts as the emblem icon and color picker state of the club create box. OnEnter copies the club's
 * emblem into the working emblemDummy, with icon, color and level defaulting to 1. It builds the
 * icon list, which in turn builds the color list for the selected icon, and then draws the
 * preview. Icon and color clicks update emblemDummy, refresh highlights and redraw the preview.
 * Adjust writes only the icon and color back to SetInfo. Init creates emblemDummy and Clear drops
 * it, so OnEnter depends on Init having run.
 */
using System.Collections.Generic;

public class ClubCreateBoxEmblemUI : UIBase, ClubCreateBoxUI.IState
{
    public Unit.StringUIs unit_Strings;
    public Unit.ClubBaseUI unit_PreviewEmblem;
    public Unit.ScrollViewUI unit_IconList;
    public Unit.ScrollViewUI unit_ColorList;

    private int rank;
    /// <summary>
    /// lv starts at 1, and OnEnter also maps a level of 0 or less to 1 before it reaches the
    /// preview.
    /// </summary>
    private int lv = 1;

    /// <summary>
    /// This working copy lets the preview reflect edits without touching SetInfo until Adjust.
    /// </summary>
    private Club.Emblem emblemDummy { get; set; }

    public System.Action<int> onIconAction { get; set; }
    public System.Action<int> onColorAction { get; set; }

    public override void Init()
    {
        base.Init();

        ApplyString();

        emblemDummy = new Club.Emblem();
    }

    public override void Clear()
    {
        emblemDummy = null;

        base.Clear();
    }

    #region Interface Implements
    public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
    {
        // Fields are copied only while emblemDummy exists, meaning between Init and Clear.
        if (emblemDummy != null)
        {
            emblemDummy.designID = setInfo.clubBase.emblem.designID;
            emblemDummy.skinID = setInfo.clubBase.emblem.skinID;
            emblemDummy.winCount = setInfo.clubBase.emblem.winCount;
            emblemDummy.stadiumID = setInfo.clubBase.emblem.stadiumID;
            // Icon and color IDs of 0 become 1, so a new club starts with the first icon and color
            // selected.
            emblemDummy.iconID = (setInfo.clubBase.emblem.iconID <= 0) ? (byte)1
                                                                       : setInfo.clubBase.emblem.iconID;
            emblemDummy.designColorID = (setInfo.clubBase.emblem.designColorID <= 0) ? (byte)1
                                                                                           : setInfo.clubBase.emblem.designColorID;
            lv = (setInfo.clubBase.level <= 0) ? 1 : setInfo.clubBase.level;
            // rank is copied unchanged, unlike level, which is clamped to at least 1.
            rank = setInfo.clubBase.ranking;
        }

        ApplyBox(ref boxUI);
        ApplyIconList(emblemDummy.iconID, emblemDummy.designColorID);
        ApplyPreview();
    }

    public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
    {
    }

    public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
    {
        // Only icon and color are written back; design, skin, win count and stadium are left for
        // other states to set.
        setInfo.clubBase.emblem.iconID = emblemDummy.iconID;
        setInfo.clubBase.emblem.designColorID = emblemDummy.designColorID;
    }
    #endregion

    #region Ohter Event
    private void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
    {
        if (boxUI == null) return;

        boxUI.SetTitle(970034);
        boxUI.SetOKButtonName(970035);
        boxUI.SetCancelButtonName(900082);  // Cancel String ID
        boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
    }

    private void ApplyString()
    {
        if (unit_Strings == null) return;

        Unit.StringUIs.SetLabel(unit_Strings, 0, 970036);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 970037);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 970038);
    }

    private void ApplyPreview()
    {
        if (unit_PreviewEmblem != null)
        {
            // The preview is drawn from the working emblem together with lv and rank.
            unit_PreviewEmblem.SetClubEmblem(emblemDummy, lv, rank);
        }
    }

    private void ApplyIconList(int iconID, int colorID)
    {
        if (unit_IconList == null) return;

        unit_IconList.RemoveAll();

        List<EmblemDesignData> designs = ClubEmblemDesignTBL.GetList();

        for (int i = 0; i < designs.Count; ++i)
        {
            EmblemDesignData data = designs[i];
            if (data == null) continue;

            ClubCreateBoxEmblemListItemUI item = unit_IconList.AddItem<ClubCreateBoxEmblemListItemUI>();
            if (item != null)
            {
                item.Apply(data);
                item.onClickAction = OnIconAction;
                item.SetValue(data.uID == iconID);
            }

            // The color list is rebuilt only when some design matches iconID. Otherwise the color
            // list keeps whatever cells it already had.
            if (data.uID == iconID) ApplyColorList(iconID, colorID);
        }
    }

    private void ApplyColorList(int iconID, int colorID)
    {
        if (unit_ColorList == null) return;

        unit_ColorList.RemoveAll();

        // Color IDs are stored per icon. If the icon has no entry, the list has already been
        // emptied by RemoveAll and stays empty.
        ClubEmblemColorListData colorIDs = ClubEmblemColorListTBL.GetList(iconID);
        if (colorIDs == null) return;

        for (int i = 0; i < colorIDs.Count; ++i)
        {
            ClubCreateBoxEmblemListItemUI item = unit_ColorList.AddItem<ClubCreateBoxEmblemListItemUI>();
            if (item != null)
            {
                EmblemBackColorData data = ClubEmblemBackColorTBL.GetData(colorIDs[i]);
                item.Apply(data);
                item.onClickAction = OnColorAction;
                // Highlights the cell whose color ID equals the current colorID. If the new icon
                // lacks that color, no cell is highlighted.
                item.SetValue((colorIDs[i] == colorID) ? true : false);
            }
        }
    }
    #endregion

    private void ChangeIconIdx()
    {
        // iconAction을 통해서 바뀌었기 때문에 value를 갱신한다. iconAction은 value를 false로 갱신하므로 그 부분을 해결하기 위한 로직이다.
        for (int i = 0; i < unit_IconList.Count; ++i)
        {
            ClubCreateBoxEmblemListItemUI item = unit_ColorList.FindItem<ClubCreateBoxEmblemListItemUI>(i);
            if (item != null)
            {
                item.SetValue(item.uID == 0);
            }
        }

        // Simulating a click on the first color cell goes through OnColorAction, so designColorID
        // becomes that color and the preview is redrawn.
        ClubCreateBoxEmblemListItemUI item2 = unit_ColorList.FindItem<ClubCreateBoxEmblemListItemUI>(0);
        if (item2 != null) item2.OnClickAction();
    }

    private void OnIconAction(int uID)
    {
        // True only when a different icon is chosen. Re-clicking the current icon keeps the chosen
        // color instead of resetting to the first one.
        bool bClickDefaultIndex = !(emblemDummy.iconID == (byte)uID);

        emblemDummy.iconID = (byte)uID;

        for (int i = 0; i < unit_IconList.Count; ++i)
        {
            ClubCreateBoxEmblemListItemUI item = unit_IconList.FindItem<ClubCreateBoxEmblemListItemUI>(i);
            if (item != null)
            {
                item.SetValue(item.uID == uID);
            }
        }

        // The color list is rebuilt with the old designColorID before the reset below, so the
        // preview first draws the new icon in the old color.
        ApplyColorList(emblemDummy.iconID, emblemDummy.designColorID);
        ApplyPreview();

        // first Click DefaultIndex
        if (bClickDefaultIndex) ChangeIconIdx();
    }

    private void OnColorAction(int uID)
    {
        // The byte cast keeps only the low 8 bits of the ID, the same as the icon handler.
        emblemDummy.designColorID = (byte)uID;

        for (int i = 0; i < unit_ColorList.Count; ++i)
        {
            ClubCreateBoxEmblemListItemUI item = unit_ColorList.FindItem<ClubCreateBoxEmblemListItemUI>(i);
            if (item != null)
            {
                item.SetValue(item.uID == uID);
            }
        }

        ApplyPreview();
    }
}
