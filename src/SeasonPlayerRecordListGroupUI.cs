/*
 * Base class for a season player record list. Init loads the item prefab, creates a pool of list
 * items, sets the team title to opponent and next-record mode off, and wires each non-null sort
 * tag to OnClickSortTag. Clicking the team title, a sort tag or the next-record toggle changes the
 * stored state and then calls the virtual RefreshRecordList, and for the toggle also
 * RefreshRecordTitle. Subclasses fill the list by overriding those two methods and using
 * ClearRecords, ApplyRecord and RefreshUI as helpers.
 */
using System;
using UnityEngine;


/// <summary>
/// 시즌 플레이어 기록 리스트 그룹 UI
/// </summary>
public class SeasonPlayerRecordListGroupUI : UIBase
{
    public enum TitleType
    {
        Rank,
        Team,
        Name,
        Enchant,
        Pos,

        Max
    }
    /// <summary>
    /// Indexed by TitleType. Max is only the array size, not a title, and the Team slot is set
    /// separately by SetTeamTitle.
    /// </summary>
    [SerializeField] private UILabel[] label_Title = new UILabel[(int)TitleType.Max];

    /// <summary>
    /// Eight slots. In ApplyRecord, each slot's index is handed to the items together with that
    /// tag's record type.
    /// </summary>
    [SerializeField] private Unit.SortRecordTagUI[] uiSortTag = new Unit.SortRecordTagUI[8];
    
    [SerializeField] private UIToggle uiNextToggle;
    [SerializeField] private UILabel uiDescLabel;    
    [SerializeField] private UIScrollView svList;
    [SerializeField] private UIGrid grid;

    protected GameObjectPool goPool;

    /// <summary>
    /// Starts at the enum's default value with sortLesser false, until a tag is clicked.
    /// </summary>
    protected UnitEnum.PlayerRecord sortType;
    protected bool sortLesser = false;

    protected bool isUserTeam = false;
    protected bool isNextRecord = false;

    
    public override void Init()
    {
        base.Init();

        GameObject goPrefab = UIManager.LoadOBJ(new UIResc("Season/SeasonPlayerRecordListItem"));
        goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 16, 8);
        SetTeamTitle(false);
        SetNextRecord(false);

        foreach (var uiTag in uiSortTag)
        {
            if (null != uiTag)
            {
                uiTag.Init();
                uiTag.onClickSortTag = OnClickSortTag;
            }
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    protected void SetTitle(int nameStringID)
    {
        UIUtil.SetLabel(label_Title[(int)TitleType.Rank],       900151);//"RANK"
        UIUtil.SetLabel(label_Title[(int)TitleType.Name],       nameStringID);
        UIUtil.SetLabel(label_Title[(int)TitleType.Enchant],    929208);//강화
        UIUtil.SetLabel(label_Title[(int)TitleType.Pos],        929209);//포지션
    }

    public void OnClickTeamTitle()
    {
        AppSound.PlayUISound(UIEffectSound.Max);
        // Flips between the user team and the opponent and reloads the list for the new side.
        SetTeamTitle(!isUserTeam);
        RefreshRecordList();
    }

    public void SetTeamTitle(bool bUserTeam)
    {
        isUserTeam = bUserTeam;

        if (isUserTeam)
            UIUtil.SetLabel(label_Title[(int)TitleType.Team],   911087, CustomColor.Color_10);//"MY TEAM"
        else
            UIUtil.SetLabel(label_Title[(int)TitleType.Team],   911086, CustomColor.Color_12);//"OPPONENT"
    }

    /// <summary>
    /// Clicking the active column flips sortLesser. Clicking another column selects it and resets
    /// sortLesser to false. Example: three clicks on the same new tag give false, true, false.
    /// </summary>
    public void OnClickSortTag(UnitEnum.PlayerRecord type, Unit.SortRecordTagUI uiTag)
    {
        if (sortType == type)
            sortLesser = !sortLesser;
        else
        {
            sortType = type;
            sortLesser = false;
        }

        SortList(sortType, sortLesser);
    }

    /// <summary>
    /// Every tag is marked, so exactly one shows as active. This loop skips null tags,
    /// like the ones in Init and ApplyRecord.
    /// </summary>
    protected void SortList(UnitEnum.PlayerRecord type, bool bSortLesser)
    {
        foreach(var uiTag in uiSortTag)
        {
            if (uiTag == null)
                continue;

            if (uiTag.recType != type)
            {
                uiTag.Apply(false, false);
            }               
            else
            {
                // 타입이 맞으면 SortLesser에 맞춰서 fontColor를 바꿔줌.
                uiTag.Apply(true, sortLesser);
            }
        }

        // The ordering itself is left to the subclass's RefreshRecordList; this method only
        // updates the tag visuals.
        RefreshRecordList();
    }

    /// <summary>
    /// index must be between 0 and the array length minus 1, or the array access throws.
    /// </summary>
    protected void SetSortTag(int index, UnitEnum.PlayerRecord type, string strName)
    {
        if (uiSortTag[index] != null)
            uiSortTag[index].Apply(type, strName);
    }

    public void OnClickNextRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SetNextRecord(!isNextRecord);
        RefreshRecordTitle();
        RefreshRecordList();
    }

    /// <summary>
    /// The two colors swap with the state. When on, the container uses color 1 and the text uses
    /// color 20; when off, it is the other way round.
    /// </summary>
    protected void SetNextRecord(bool bNextRecord)
    {
        isNextRecord = bNextRecord;

        if(uiNextToggle != null)
            uiNextToggle.value = isNextRecord;

        int stringID = isNextRecord ? 911088 : 911078;
        UIColor containerColor = isNextRecord ? ContentsColorTBL.GetColor(1) : ContentsColorTBL.GetColor(20);
        UIColor textColor = isNextRecord ? ContentsColorTBL.GetColor(20) : ContentsColorTBL.GetColor(1);

        UIUtil.SetToggle(uiNextToggle, true, Manage.Utility.GetString(stringID), null);

        var containerSprite = GameObjectUtil.FindChildComponentByName<UISprite>(uiNextToggle.transform, "Sprite_Right");
        if(containerSprite != null)
            UIUtil.SetColor(containerSprite, containerColor);

        var textSprite = GameObjectUtil.FindChildComponentByName<UISprite>(uiNextToggle.transform, "Sprite_Left");
        if (textSprite != null)
            UIUtil.SetColor(textSprite, textColor);
    }

    protected void SetDescLabel(string strDesc)
    {
        UIUtil.SetLabel(uiDescLabel, strDesc);
    }

    protected void SetDescLabel(int stringID)
    {
        UIUtil.SetLabel(uiDescLabel, stringID);
    }

    /// <summary>
    /// The grid is repositioned only when the pool reports that it removed something.
    /// </summary>
    protected void ClearRecords()
    {
        if (goPool.Remove(grid.gameObject))
        {
            grid.Reposition();
        }
    }
    protected void ApplyRecord(int index, IRecord record, bool isPitcher, bool isUserTeamPlayer)
    {
        // Items come from the pool under the grid. Each one gets every column's record type before
        // its data, so it knows the column layout. Index 7 is named "Index.007".
        GameObject goItem = goPool.AddChild(grid.gameObject);
        if (goItem != null)
        {
            var uiItem = goItem.GetComponent<SeasonPlayerRecordListItem>();
            if (uiItem != null)
            {
                for (int i = 0; i < uiSortTag.Length; ++i)
                {
                    if (uiSortTag[i] != null)
                        uiItem.SetRecordType(i, uiSortTag[i].recType);
                }

                uiItem.name = string.Format("Index.{0:000}", index);
                uiItem.Apply(index, record, isPitcher, isUserTeamPlayer);
            }
        }
    }

    /// <summary>
    /// Setting sorting to None stops the grid from reordering items by name. The scroll view is
    /// then reset, and the grid repositions on its next update.
    /// </summary>
    protected void RefreshUI()
    {
        if (grid != null)
           grid.sorting = UIGrid.Sorting.None;

        if (svList != null)
            svList.ResetPosition();

        if (grid != null)
            grid.repositionNow = true;
    }
    /// <summary>
    /// Left empty here; subclasses override it to refresh their column titles when next-record mode
    /// changes.
    /// </summary>
    protected virtual void RefreshRecordTitle()
    {

    }

    protected virtual void RefreshRecordList()
    {

    }
}
