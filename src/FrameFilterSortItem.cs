using UnityEngine;

/// <summary>
/// The collider lets the item receive NGUI input; the trigger supplies the press, release and click
/// events.
/// </summary>
[RequireComponent(typeof(UIEventTrigger))]
[RequireComponent(typeof(BoxCollider))]
public class FrameFilterSortItem : UIBase
{
    #region Widget
    public UILabel label_Name;              ///< 이름
    public UISprite sprite_BG;              ///< 배경
    #endregion Widget

    #region Colors
    /// <summary>
    /// 기본 배경 색상
    /// </summary>
    public UIColor color_DefaultBG;

    /// <summary>
    /// 누를 경우 배경 색상
    /// </summary>
    public UIColor color_PressBG;

    /// <summary>
    /// 기본 문자 색상
    /// </summary>
    public UIColor color_DefaultLabel;

    /// <summary>
    /// 누를 경우 라벨 색상
    /// </summary>
    public UIColor color_PressLabel;

    /// <summary>
    /// 선택될 경우 라벨 색상
    /// </summary>
    public UIColor color_SelectLabel;
    #endregion Colors

    #region Data
    public enum SelectType : int
    {
        Default = 0,
        Press,
        Select,
    }
    protected SelectType currSelType;
    #endregion Data

    protected UIEventTrigger eventTrigger                         ///< 인풋 이벤트
    {
        get
        {
            // Looked up on every access, so a trigger on a child object is also found.
            return GameObjectUtil.FindChildInComponent<UIEventTrigger>(transform);
        }
    }

    #region Base
    public override void Init()
    {
        base.Init();

        // Colours are loaded from the table first, so any values set in the inspector are
        // overwritten before use.
        SetColors();
        UIUtil.SetColor(label_Name, GetColorByLabel(SelectType.Default));
        UIUtil.SetColor(sprite_BG, GetColorBySpriteBG(SelectType.Default));

        // trigger가 존재할 경우에만 이벤트 등록
        if (null != eventTrigger)
        {
            // reset
            eventTrigger.onPress.Clear();
            EventDelegate.Add(eventTrigger.onPress, OnPressItem);

            eventTrigger.onRelease.Clear();
            EventDelegate.Add(eventTrigger.onRelease, OnReleaseItem);

            eventTrigger.onClick.Clear();
            EventDelegate.Add(eventTrigger.onClick, OnClickItem);
        }
    }

    /// <summary>
    /// 활성화된 항목을 누르고 있는 상태
    /// </summary>
    public virtual void OnPressItem()
    {
        // A selected item keeps its select label colour while pressed; only the background
        // changes.
        if ((int)currSelType == (int)SelectType.Default)
            UIUtil.SetColor(label_Name, GetColorByLabel(SelectType.Press));

        UIUtil.SetColor(sprite_BG, color_PressBG);
    }

    /// <summary>
    /// 항목에서 손을 뗀 상태
    /// </summary>
    public virtual void OnReleaseItem()
    {
        // Restores the label and the background for the current state.
        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
        UIUtil.SetColor(sprite_BG, GetColorBySpriteBG(currSelType));
    }

    /// <summary>
    /// 항목을 누르고 떼었을 때
    /// </summary>
    public virtual void OnClickItem()
    {

    }
    #endregion Base

    /// <summary>
    /// 타입 설정
    /// </summary>
    public virtual void SetSelType(SelectType type)
    {
        currSelType = type;

        UIUtil.SetColor(label_Name, GetColorByLabel(currSelType));
        UIUtil.SetColor(sprite_BG, GetColorBySpriteBG(currSelType));
    }

    /// <summary>
    /// label 색상 얻기
    /// </summary>
    protected virtual UIColor GetColorByLabel(SelectType selType)
    {
        switch (selType)
        {
        case SelectType.Default:    return color_DefaultLabel;
        case SelectType.Press:      return color_PressLabel;
        case SelectType.Select:     return color_SelectLabel;
        }

        return color_DefaultLabel;
    }

    /// <summary>
    /// sprite 색상 얻기
    /// </summary>
    protected virtual UIColor GetColorBySpriteBG(SelectType selType)
    {
        switch (selType)
        {
        case SelectType.Default:    return color_DefaultBG;
        case SelectType.Press:      return color_PressBG;
        // Selected items share the pressed background colour.
        case SelectType.Select:     return color_PressBG;
        }

        return color_DefaultBG;
    }

    /// <summary>
    /// 색상 설정
    /// </summary>
    protected virtual void SetColors()
    {
        // Numbers are colour table indices.
        color_DefaultBG = ContentsColorTBL.GetColor(8);
        color_PressBG = ContentsColorTBL.GetColor(20);
        color_DefaultLabel = ContentsColorTBL.GetColor(10);
        color_PressLabel = ContentsColorTBL.GetColor(7);
        color_SelectLabel = ContentsColorTBL.GetColor(12);
    }
}
