/*
 * Builds a quick-navigation menu from the rows of CommonQuickMenuTBL, spawning one QuickMenuItem
 * per row from a pooled prefab under a UITable and pointing each item's callbacks back at this
 * class. Init builds the list once, and Apply runs Init on first use, can raise the panel depths,
 * and leaves the menu closed. Opening and closing both refresh the top-level items, clear the
 * selection and lay the table out again. Picking an item passes its link values to AppMove.Action
 * and closes the menu, and items report when they start and finish updating, which drives isUpdate
 * and the shared selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuickMenuUI : UIBase
{
    [SerializeField] private UIPanel uiPanel;
    [SerializeField] private UIScrollView uiScrollView;
    [SerializeField] private UITable uiTable;

    [SerializeField] private GameObject goItem;
    
    [SerializeField] private GameObject group_QuickMenu;
    [SerializeField] private UIButton button_QuickMenu;

    public bool isOpen { get; private set; }
    public bool isInit { get; private set; }

    private GameObjectPool goPool;
    public bool isUpdate = false;

    private List<QuickMenuItem> lstItem;

    private void Update()
    {
        // Asks for a table layout pass every frame, so size changes inside items, such as
        // sub-items nested under a parent, are picked up without an explicit call.
        uiTable.repositionNow = true;
    }

    public override void Init()
    {
        base.Init();

        // The pool is made only once and only when a prefab is assigned; AddItem returns early
        // without it, so the menu stays empty.
        if (goPool == null && goItem != null)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, goItem, 1, 1);
        }

        if (lstItem == null)
        {
            lstItem = new List<QuickMenuItem>();
        }

        InitList();

        // Passing null to every item starts the menu with nothing highlighted.
        SetSelect(null);

        // isInit keeps later Apply calls from building the list a second time.
        isInit = true;
        isOpen = false;
    }

    private void InitList()
    {
        // Row order matters: each Sub row is nested under the nearest Denomi row that comes before
        // it, so the table order decides the grouping.
        List<CommonQuickMenuData> checkList = CommonQuickMenuTBL.GetList();

        for (int i = 0; i < checkList.Count; i++)
        {
            if (null == checkList[i])
                continue;

            AddItem(checkList[i]);
        }
    }

    public override void Clear()
    {
        base.Clear();

        // The table is only re-laid out when the pool reports that something was removed.
        if (goPool.Remove(uiTable.gameObject))
        {
            uiTable.repositionNow = true;
        }

        lstItem.Clear();
    }

    /// <summary>
    /// A depth of -1 keeps the current depths; otherwise the menu panel goes one above the given
    /// depth and the scroll view's panel two above, e.g. 10 gives 11 and 12, so the scrolling
    /// content draws over the frame.
    /// </summary>
    public void Apply(int depth = -1)
    {
        if (!isInit)
        {
            Init();
        }

        if (depth != -1)
        {
            uiPanel.depth = depth + 1;
            uiScrollView.GetComponent<UIPanel>().depth = depth + 2;
        }

        // Apply always ends with the menu closed, whatever state it was in before.
        CloseQuickMenu();
    }

    public void ApplyList()
    {
        // lstItem holds only non-Sub items, so nested sub-items are reached only through their
        // parent's Refresh, if at all.
        for (int i = 0; i < lstItem.Count; i++)
        {
            lstItem[i].Refresh();
        }
    }

    private void RePosition()
    {
        if(uiTable != null)
        {
            uiTable.repositionNow = true;
            uiTable.Reposition();
        }

        if(uiScrollView != null)
        {
            uiScrollView.ResetPosition();
        }
    }

    public void SetActiveButton(bool bActive)
    {
        UIUtil.SetActive(button_QuickMenu, bActive);
    }

    private void AddItem(CommonQuickMenuData data)
    {
        if (goPool == null || goItem == null)
            return;

        GameObject newItem = goPool.AddChild(uiTable.gameObject);
        QuickMenuItem qmItem = newItem.GetComponent<QuickMenuItem>();

        if (null == qmItem)
            return;

        // With UIDragScrollView on the item, a drag that starts on an item scrolls the list.
        UIDragScrollView uiScrollViewer = qmItem.GetComponent<UIDragScrollView>();

        if (null == uiScrollViewer)
        {
            qmItem.gameObject.AddComponent<UIDragScrollView>();
        }

        qmItem.Init();
        // Top-level rows are applied with QuickType.Max, while Clone uses QuickType.Sub.
        qmItem.Apply(data, QuickType.Max);

        qmItem.onClickItem              = MoveScene;
        qmItem.onClickMenuSelectSound   = OnClickMenuSelectSound;
        qmItem.onClickOKSound           = OnClickOKSound;

        qmItem.onUpdate                 = OnUpdate;
        qmItem.onFinished               = OnFinished;


        GameObjectUtil.AttachObject(uiTable.gameObject, qmItem.gameObject);

        // Non-Sub rows become top-level entries; Sub rows go inside a parent item instead of into
        // lstItem.
        if (data.type != QuickType.Sub)
        {
            lstItem.Add(qmItem);
        }
        else
        {
            bool IsInsertComplete = false;

            // Searches backwards for the latest Denomi item, e.g. rows Denomi A, Denomi B, Sub c
            // puts c under B. If none comes before, an error is logged and the item stays attached
            // to the table without a parent entry.
            for (int i = lstItem.Count - 1; i >= 0; --i)
            {
                if (lstItem[i].data.type == QuickType.Denomi)
                {
                    lstItem[i].AddItem(qmItem);

                    IsInsertComplete = true;
                    break;
                }
            }

            if (IsInsertComplete == false)
            {
                Debug.LogErrorFormat("{0} AddItem is Failed : {0} {1}", qmItem.data.link_Type, qmItem.data.link_Sub_Type);
            }
        }
    }

    public void OnClickMainMenu()
    {
        OnClickOKSound();
        // Sends the fixed link values 100 and 0 down the same path as an item click, so the menu
        // closes afterwards as well.
        MoveScene(100, 0);
    }

    public void OnClickQuickMenu()
    {
        // The select sound plays both when opening and when closing.
        OnClickMenuSelectSound();

        if (isOpen == false)
        {
            OpenQuickMenu();
        }
        else
        {
            CloseQuickMenu();
        }
    }

    private void OpenQuickMenu()
    {
        if (group_QuickMenu != null)
        {
            // The group is switched on before the refresh and layout, while CloseQuickMenu does
            // that work first and hides the group last.
            group_QuickMenu.SetActive(true);

            ApplyList();
            SetSelect(null);
            RePosition();
        }

        // isOpen changes even when no group is assigned, so the button still alternates between
        // open and close.
        isOpen = true;
    }

    private void CloseQuickMenu()
    {
        if (group_QuickMenu != null)
        {
            ApplyList();
            SetSelect(null);
            RePosition();

            group_QuickMenu.SetActive(false);
        }

        isOpen = false;
    }

    /// <summary>
    /// The item's data is marked as selected on every item, and isUpdate stays true until that item
    /// calls OnFinished.
    /// </summary>
    private void OnUpdate(CommonQuickMenuData data)
    {
        isUpdate = true;
        SetSelect(data);
    }

    private void OnFinished()
    {
        isUpdate = false;
    }

    private void SetSelect(CommonQuickMenuData data)
    {
        for (int i = 0; i < lstItem.Count; i++)
        {
            lstItem[i].SetSelect(data);
        }
    }

    private void MoveScene(int link_Type, int link_Sub_Type)
    {   
        // The move is started before the menu closes, so every item click and the main-menu button
        // also close the menu.
        AppMove.Action(link_Type, link_Sub_Type);
        CloseQuickMenu();
    }

    private void OnClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
    }
    
    private void OnClickMenuSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
    }

    #region Clone
    /// <summary>
    /// Builds an item the way AddItem does but with QuickType.Sub and an extended label; it neither
    /// attaches the item nor adds it to lstItem, so the caller decides where it goes.
    /// </summary>
    private QuickMenuItem Clone(CommonQuickMenuData data)
    {
        GameObject newItem = goPool.AddChild(uiTable.gameObject);
        QuickMenuItem qmItem = newItem.GetComponent<QuickMenuItem>();

        if (null == qmItem)
            return null;

        UIDragScrollView uiScrollViewer = qmItem.GetComponent<UIDragScrollView>();

        if (null == uiScrollViewer)
        {
            qmItem.gameObject.AddComponent<UIDragScrollView>();
        }

        qmItem.Init();
        qmItem.Apply(data, QuickType.Sub);

        qmItem.onClickItem              = MoveScene;
        qmItem.onClickMenuSelectSound   = OnClickMenuSelectSound;
        qmItem.onClickOKSound           = OnClickOKSound;

        qmItem.onUpdate                 = OnUpdate;
        qmItem.onFinished               = OnFinished;

        // The label is the data's string, then a space, then string 916001.
        string stg_Num = string.Format("{0} {1}", StringTBL.GetString(data.stringID, 0), StringTBL.GetString(916001, 0));
        qmItem.SetLabel(stg_Num);

        return qmItem;
    }
    #endregion
}
