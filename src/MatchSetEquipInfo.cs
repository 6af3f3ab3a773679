/*
 * Shows a player's set-equipment indicator and a tooltip that lists each equipment set. Apply
 * initializes once if needed, releases the rows from any earlier call, then takes one pooled row
 * under the grid for each entry in setEquips, fills it with that set's table data and sizes the
 * tooltip backgrounds for the row count. The icon is tinted and the tooltip sprite shown only when
 * the player has sets, and the label shows string 910132 or "-". The tooltip object is hidden at
 * the end of Apply and is then shown or hidden by OnPress and OnRelease.
 */
using UnityEngine;
using Match;

public class MatchSetEquipInfo : UIBase 
{
    /// <summary>
    /// Chooses the side the tooltip grows toward: left anchors the backgrounds bottom-right, right
    /// anchors them bottom-left.
    /// </summary>
    private enum Direction
    {
        left = 0,
        right,
    }
    [SerializeField]
    private UISprite sprite_ToolTip;
    [SerializeField]
    private UISprite sprite_Icon;
    [SerializeField]
    private UILabel label_SetEquip;
    [SerializeField]
    private GameObject tool_tip;
    [SerializeField]
    private GameObject goItem;
    GameObjectPool goPool;
    [SerializeField]
    private UIGrid uiGrid;
    /// <summary>
    /// Padding added to the grid cell size when the tooltip backgrounds are sized.
    /// </summary>
    Vector2 spacing = new Vector2(10, 8);
    [SerializeField]
    private UISprite sprite_ToolTipBG;
    [SerializeField]
    private UISprite sprite_ToolTipBG2;
    [SerializeField]
    Direction direction;

    /// <summary>
    /// Lets Apply create the pool on first use when Init was not called beforehand.
    /// </summary>
    bool isInit = false;

    public void Init()
    {
        if (null == goPool && null != goItem)
        {            
            // The pool is created only once, and only when a row prefab is assigned.
            goPool = GameObjectPool.MakeComponent(this.gameObject, goItem, 1, 1);
        }
        isInit = true;
    }
    public void Clear()
    {
        ClearPool();
    }
    /// <summary>
    /// Rows are released from the grid through the pool; nothing happens when either the pool or
    /// the grid is missing.
    /// </summary>
    private void ClearPool()
    {
        if (null != goPool && null != uiGrid)
        {
            goPool.Remove(uiGrid.gameObject);
        }
    }
    public void Apply(Player player)
    {
        if (isInit == false)
        {
            Init();
        }
        
        // Rows built for a previous player are released before new ones are added, so rows do not
        // pile up across calls.
        ClearPool();

        bool isSetEquip = false;
        // The player must be non-null; a null or empty setEquips adds no rows, hides the tooltip
        // sprite and tints the icon white.
        if (null != player.playerBase.equipment.setEquips && 0 < player.playerBase.equipment.setEquips.Count)
        {
            isSetEquip = true;
            for (int i = 0; i < player.playerBase.equipment.setEquips.Count; ++i)
            {
                GameObject objEquipSetInfo = goPool.AddChild(uiGrid.gameObject);
                if (null != objEquipSetInfo)
                {
                    EquipSetDetailInfoItemUI equipSetInfoUI = objEquipSetInfo.GetComponent<EquipSetDetailInfoItemUI>();
                    if (null != equipSetInfoUI)
                    {
                        equipSetInfoUI.Apply(player.playerBase, EquipSetTBL.GetData( player.playerBase.equipment.setEquips[i].setID));
                    }
                }

                uiGrid.Reposition();
            }
            // Backgrounds are resized only when there are sets, so with no sets they keep their
            // last size.
            CaculateRect(player.playerBase.equipment.setEquips.Count);
        }

        UIUtil.SetActive(sprite_ToolTip, isSetEquip);
        UIUtil.SetColor(sprite_Icon,ContentsColorTBL.GetColor((isSetEquip == true) ? (int)UnitEnum.ContentsColorCode.CH_Total_Power_Text : (int)UnitEnum.ContentsColorCode.White_Text));
        UIUtil.SetActive(tool_tip, false);

        SetString(player);
    }

    private void SetString(Player player)
    {
        if (null == label_SetEquip)
        {
            return;
        }
        if (null != player.playerBase.equipment.setEquips && player.playerBase.equipment.setEquips.Count > 0)
        {
            UIUtil.SetLabel(label_SetEquip, 910132, ContentsColorTBL.GetColor((int)UnitEnum.ContentsColorCode.LabelHighlight));
        }
        else
        {
            UIUtil.SetLabel(label_SetEquip, "-", ContentsColorTBL.GetColor((int)UnitEnum.ContentsColorCode.White_Text));
        }
    }

    /// <summary>
    /// With cellWidth 200, cellHeight 40 and 3 sets, the inner background is 210 by 128 and the
    /// outer one 214 by 132. The inner one is offset 2 pixels across and 2 pixels up while the
    /// outer one stays at the origin, which leaves a 2-pixel border on each side.
    /// </summary>
    private void CaculateRect(int count)
    {
        if (null == uiGrid)
            return;
        sprite_ToolTipBG.width = (int)(uiGrid.cellWidth + spacing.x);
        sprite_ToolTipBG.height = (int)(uiGrid.cellHeight * count + spacing.y);

        sprite_ToolTipBG2.width = sprite_ToolTipBG.width + 4;
        sprite_ToolTipBG2.height = sprite_ToolTipBG.height + 4;

        switch (direction)
        {
            case Direction.left:
                sprite_ToolTipBG.pivot = UIWidget.Pivot.BottomRight;
                sprite_ToolTipBG2.pivot = UIWidget.Pivot.BottomRight;
                break;
            case Direction.right:
                sprite_ToolTipBG.pivot = UIWidget.Pivot.BottomLeft;
                sprite_ToolTipBG2.pivot = UIWidget.Pivot.BottomLeft;
                break;
        }
        sprite_ToolTipBG.transform.localPosition = new Vector3(2 * ((direction ==  Direction.left) ? -1 : 1),2, 0);
        sprite_ToolTipBG2.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// The tooltip stays visible only between a press and the next release.
    /// </summary>
    public void OnPress()
    {
        UIUtil.SetActive(tool_tip, true);
    }

    public void OnRelease()
    {
        UIUtil.SetActive(tool_tip, false);
    }
}
