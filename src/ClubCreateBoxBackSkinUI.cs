/// <summary>
/// Lets the user choose a background skin for the club emblem as one state of the club create box.
/// OnEnter reads the skin ID from the shared SetInfo and uses 1 when it is unset. It then sets up
/// the frame box and builds the skin list with that skin highlighted. Clicks arrive through
/// OnAction, which changes only the local backSkinID. Adjust is the step that writes the choice
/// back into SetInfo.
/// </summary>
public class ClubCreateBoxBackSkinUI : UIBase, ClubCreateBoxUI.IState
{
    public Unit.StringUIs unit_Strings;
    public Unit.ScrollViewUI unit_SkinList;

    public byte backSkinID = 1;

    public System.Action<int> onAction { get; set; }

    public override void Init()
    {
        base.Init();

        ApplyString();
    }

    #region Interface Implements

    public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
    {
        // A stored skinID of 0 is treated as unset and replaced with 1, so the list always has one
        // skin to highlight.
        backSkinID = (setInfo.clubBase.emblem.skinID <= 0) ? (byte)1
                                                           : setInfo.clubBase.emblem.skinID;

        ApplyBox(ref boxUI);
        ApplySkinList(backSkinID);
    }

    public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
    {
    }

    public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
    {
        // The selection lives only in backSkinID until this copy, so skipping Adjust discards the
        // user's choice.
        setInfo.clubBase.emblem.skinID = backSkinID;
    }
    #endregion

    #region Ohter Event
    private void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
    {
        if (boxUI == null) return;

        boxUI.SetTitle(970039);
        boxUI.SetOKButtonName(970035);
        boxUI.SetCancelButtonName(900082);  // Cancel String ID
        boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
    }

    private void ApplyString()
    {
        if (unit_Strings == null) return;

        Unit.StringUIs.SetLabel(unit_Strings, 0, 970040);
    }

    private void ApplySkinList(int uID)
    {
        if (unit_SkinList == null) return;

        unit_SkinList.RemoveAll();

        // Rows are requested by 1-based ID i + 1, so a table length of 3 asks for IDs 1, 2 and 3.
        // Any missing row is skipped without adding a cell.
        for (int i = 0; i < Singleton<ClubEmblemBackSkinTBL>.Inst.length; ++i)
        {
            EmblemBackSkinData data = ClubEmblemBackSkinTBL.GetData(i + 1);
            if (data == null) continue;

            ClubCreateBoxEmblemListItemUI item = unit_SkinList.AddItem<ClubCreateBoxEmblemListItemUI>();
            if (item != null)
            {
                item.Apply(data);
                item.onClickAction = OnAction;
                item.SetValue((data.uID == uID) ? true : false);
                item.SetTextureColor((data.uID == uID) ? true : false);
            }
        }
    }
    #endregion

    public void OnAction(int uID)
    {
        // The byte cast keeps only the low 8 bits, so an ID of 256 would be stored as 0.
        backSkinID = (byte)uID;

        // Walks the grid's child transforms rather than the list API and re-tints them, so only
        // the clicked skin keeps the bright color.
        for (int i = 0; i < unit_SkinList.grid.transform.childCount; ++i)
        {
            ClubCreateBoxEmblemListItemUI item = unit_SkinList.grid.transform.GetChild(i).GetComponent<ClubCreateBoxEmblemListItemUI>();
            if (item != null) item.SetTextureColor((item.uID == uID) ? true : false);
        }
    }
}
