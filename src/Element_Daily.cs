/*
 * One day cell of an attendance list. It shows the reward item, a day label and sprites, a static
 * checked state and a check animation. It reports clicks and the end of the animation through
 * callbacks set by its owner.
 */
using UnityEngine;

public class Element_Daily : UIBase
{
    #region Variables
    [SerializeField] private Unit.ItemUnitUI itemUI = null;
    [SerializeField] private GameObject group_Animation = null;
    [SerializeField] private GameObject group_Normal = null;
    [SerializeField] private UILabel label_Day = null;
    [SerializeField] private UISprite sprite_Day = null;
    [SerializeField] private UISprite sprite_Border = null;
    [SerializeField] private GameObject efx_Max = null;

    public dgOnUIEventArg1 onClick = null;

    public dgOnUIEvent endCheckAnimation = null;
    #endregion

    #region Properties
    public UILabel label { get { return label_Day; } }
    public UISprite sprite { get { return sprite_Day; } }
    public UISprite sprite_BorderEdge { get { return sprite_Border; } }
    public GameObject efx_MaxGroup { get { return efx_Max; } }

    /// <summary>
    /// Set by the owner. It is passed to onClick and compared against today in NewDailyCheckUI.
    /// </summary>
    public int day { get; set; }
    #endregion

    /// <summary>
    /// Clearing onEvent before AddEvent keeps a single handler when a pooled cell is applied again.
    /// The method is named by string, so renaming EndCheckAnimation breaks the hook.
    /// </summary>
    public void Apply(int itemUID, int itemCnt)
    {
        if (null != itemUI)
        {
            itemUI.SetToolTip(Singleton<ItemToolTip>.Inst);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0.0f));
            itemUI.Apply(new ItemUnit(itemUID, itemCnt));

            EffectAniCheck effectAni = group_Animation.GetComponent<EffectAniCheck>();
            if (null != effectAni)
            {
                effectAni.onEvent.Clear();
                effectAni.AddEvent(this, "EndCheckAnimation");
            }
        }
    }

    public void ActiveCheck(bool active)
    {
        if (null != group_Normal)
            UIUtil.SetActive(group_Normal, active);
    }

    public void ActiveCheck_Effect(bool active)
    {
        if (null != group_Animation)
            UIUtil.SetActive(group_Animation, active);
    }

    #region Event
    public void OnClickElement()
    {
        // 출석체크 TBL 데이터 번호.
        if (null != onClick)
            onClick(day);
    }

    /// <summary>
    /// Called from the animation event hooked up in Apply. It lets the owner clear its effect flag
    /// and show the reward.
    /// </summary>
    public void EndCheckAnimation()
    {
        if (null != endCheckAnimation)
            endCheckAnimation();
    }
    #endregion
}
