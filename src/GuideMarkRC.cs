/*
 * Holds a guide mark's depth and click callback for GuideMarkUI; a click invokes onClickGuide if
 * it is set, and SetLabelDesc keeps label_Desc hidden.
 */
using System;
using UILib;
using UnityEngine;

public class GuideMarkRC : UIBase
{
    [SerializeField]
    private UILabel label_Desc;

    public Action onClickGuide { get; set; }

    public int depth
    {
        get;
        private set;
    }

    public void SetDepth(int depth) { this.depth = depth; }

    public void SetLabelDesc(int pageNo, int guideNo)
    {
        UIUtil.SetActive(label_Desc, false);
    }

    public void OnClickGuide()
    {
        if (null != onClickGuide) onClickGuide();
    }
}
