/*
 * Attaches a guide mark to this object when the guide for its page and guide numbers is active,
 * and keeps all attached marks in a static list shared by every instance. Start runs Attach and
 * OnDestroy runs Detach, so a mark stays listed for the life of its owner. Marks start hidden:
 * Active shows or hides all of them, and IsVaildGuide tests them against a view depth. Clicking a
 * mark raises the static onClickGuide with this owner's page and guide numbers.
 */
using System;
using System.Collections.Generic;
using UILib;
using UnityEngine;

public class GuideMarkUI : UIBase
{
    private GuideMarkRC gMarkRC;

    [SerializeField]
    private int pageNo = -1;
    [SerializeField]
    private int guideNo = -1;

    public static Action<int, int> onClickGuide { get; set; }

    void Start()
    {
        Attach();
    }

    void OnDestroy()
    {
        Detach();
    }

    void Attach()
    {
        // When the guide is not active no mark is made, so gMarkRC stays null and Detach and the
        // Apply methods leave any mark alone.
        if (!Guide.App.Utility.IsActiveGuide(pageNo, guideNo))
        {
            return;
        }

        if (null == gMarkRC) gMarkRC = UIBase.MakeUI<GuideMarkRC>(gameObject, new UIResc(AppResc.guideMark), false, false);
        if (null == gMarkRC)
        {
            Debug.LogErrorFormat("GuideMarkRC load failed : {0}.{1:000}", pageNo, guideNo);
            Debug.Break();
            return;
        }
        //depth 맞추기
        var panelSrc = gMarkRC.GetComponent<UIPanel>();
        var panelParent = GetComponentInParent<UIPanel>();
        if (panelParent != null && panelSrc != null)
        {
            // The mark's panel is lifted just above the parent's depth band: a parent at 100 falls
            // under 140 and gets 145, and a parent at 150 gets 195.
            if (panelParent.depth < 90)
            {
                panelSrc.depth = 95;
            }
            else if (panelParent.depth < 140)
            {
                panelSrc.depth = 145;
            }
            else
            {
                panelSrc.depth = 195;
            }
            gMarkRC.SetDepth(panelSrc.depth);
        }
        else
        {
            Debug.LogErrorFormat("[GUIDE] ERROR! {0}.{1}, {2}/{3}", pageNo, guideNo, panelSrc != null ? panelSrc.depth : -1, panelParent != null ? panelParent.depth : -1);
        }
        // The mark is listed hidden and only appears after a later Active(true).
        UIUtil.SetActive(gMarkRC, false);
        lstMarkRCs.Add(gMarkRC);

        gMarkRC.SetLabelDesc(pageNo, guideNo);
        gMarkRC.onClickGuide = OnClickGuide;
    }

    void Detach()
    {
        if (null != gMarkRC) lstMarkRCs.Remove(gMarkRC);
    }
    void OnClickGuide()
    {
        if (null != onClickGuide) onClickGuide(pageNo, guideNo);
    }

    public void Apply(int pageNo, int guideNo)
    {
        this.pageNo = pageNo;
        this.guideNo = guideNo;

        if (null != gMarkRC)
        {
            gMarkRC.SetLabelDesc(pageNo, guideNo);
        }
    }

    public void ApplyPageNo(int pageNo)
    {
        this.pageNo = pageNo;

        if (null != gMarkRC)
        {
            gMarkRC.SetLabelDesc(pageNo, guideNo);
        }
    }

    public void ApplyGuideNo(int guideNo)
    {
        this.guideNo = guideNo;

        if (null != gMarkRC)
        {
            gMarkRC.SetLabelDesc(pageNo, guideNo);
        }
    }

    public static List<GuideMarkRC> lstMarkRCs = new List<GuideMarkRC>();

    public static void Active(bool isActive)
    {
        if (lstMarkRCs.Count < 1)
        {
            return;
        }

        for (int i = 0; i < lstMarkRCs.Count; i++)
        {
            UIUtil.SetActive(lstMarkRCs[i], isActive);
        }
    }

    public static bool IsVaildGuide(int viewDepth)
    {
        foreach (var elem in lstMarkRCs)
        {
            bool activeSelf = false;
            // Each mark is switched on just long enough to read activeInHierarchy, which is false
            // if a parent is inactive, and is left inactive afterwards even if it was showing
            // before.
            UIUtil.SetActive(elem, true);
            activeSelf = elem.gameObject.activeInHierarchy;
            UIUtil.SetActive(elem, false);

            if (activeSelf && viewDepth < elem.depth)
            {
                return true;
            }
        }

        return false;
    }
}
