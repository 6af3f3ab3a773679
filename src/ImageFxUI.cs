/*
 * Shows a temporary image effect above the screens. Create builds a GameObject that holds a
 * UIPanel at the given depth and this component. Active and Break work on main, a settable static
 * property that Create does not set. Active makes the effect object from a UIResc, attaches it
 * under the panel, shows the panel and starts a timer that is handed OnBreak. OnBreak detaches and
 * hides the effect object, then runs the stored callback. While main is null, Active returns false
 * and Break does nothing.
 */
using UnityEngine;
using System;

//*-----------------------------------------------------------------------------
/// <summary>
/// File : ImageFxUI.cs
/// Desc : 이미지 UI - Texture2D
/// </summary>
//*-----------------------------------------------------------------------------
public class ImageFxUI : UIBase
{
    GameObject goImageFx = null;
    Action onEvent = null;

    //*-------------------------------------------------------------------------
    //*-------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();
    }

    //*-------------------------------------------------------------------------
    //*-------------------------------------------------------------------------
    public override void Clear()
    {
        base.Clear();
    }

    //*-------------------------------------------------------------------------
    //*-------------------------------------------------------------------------
    public override bool Shuts()
    {
        return true;
    }

    //*-------------------------------------------------------------------------
    //*-------------------------------------------------------------------------
    public bool SetImageFx(UIResc rcImageFx)
    {
        // Each call detaches any earlier object before building a new one, so a second call before
        // OnBreak leaves no earlier object attached.
        if (null != goImageFx)
        {
            goImageFx.transform.parent = null;
            goImageFx.SetActive(false);
            goImageFx = null;
        }
        // If MakeOBJ returns null, the field stays null and the method returns false without
        // showing the panel.
        goImageFx = UIManager.MakeOBJ(rcImageFx);
        if (null == goImageFx)
        {
            return false;
        }
        if(false == GameObjectUtil.AttachObjectEx(gameObject, goImageFx, true))
        {
            // On a failed attach the new object is detached and hidden and the field is cleared,
            // so OnBreak has nothing left to undo.
            goImageFx.transform.parent = null;
            goImageFx.SetActive(false);
            goImageFx = null;
            return false;
        }
        SetActive(true);
        return true;
    }

    //*-------------------------------------------------------------------------
    //*-------------------------------------------------------------------------
    public void SetActiveTime(float seconds, Action onEvent = null)
    {
        this.onEvent = onEvent;
        // OnBreak is handed to InactiveTimer as the callback for this panel's GameObject.
        InactiveTimer.Active(gameObject, seconds, OnBreak, true);
    }

    //*-------------------------------------------------------------------------
    //*-------------------------------------------------------------------------
    public void OnBreak()
    {
        if(null!=goImageFx)
        {
            goImageFx.transform.parent = null;
            goImageFx.SetActive(false);
            goImageFx = null;
        }
        // onEvent is not cleared after it runs, so each later OnBreak, including one from Break,
        // calls it again until SetActiveTime stores another.
        if(null != onEvent)
        {
            this.onEvent();
        }
    }

    //*-------------------------------------------------------------------------
    //* data
    //*-------------------------------------------------------------------------
    public static ImageFxUI main { get; set; }

    /// <summary> Panel depths of the effects Create makes (above the screens) </summary>
    public static class ID
    {
        public const int IFXImageFade = 1000;
    }

    /// <summary> GameObject 생성 </summary>
    public static GameObject Create(int depth)
    {
        GameObject uiRoot = new GameObject("ImageFxUI");
        UIPanel uiPanel = uiRoot.AddComponent<UIPanel>();
        if (null != uiPanel)
        {
            uiPanel.depth = depth;
        }
        uiRoot.AddComponent<ImageFxUI>();
        return uiRoot;
    }

    /// <summary> UI활성화 </summary>
    /// <param name="rcImageFx"> 이펙트 쓸 이미지 </param>
    public static bool Active(UIResc rcImageFx, float activeTime = -1f, Action onEvent=null)
    {
        if (null != main && true == main.SetImageFx(rcImageFx))
        {
            // A negative activeTime uses the common table value, read as milliseconds, so a stored
            // 3000 gives 3 seconds. Zero or more is used as seconds, as given.
            float time = activeTime < 0f ? GameCommonTBL.GetData(GameCommonData.POPUP_CLOSE_MAX) / 1000.0f : activeTime;
            main.SetActiveTime(time, onEvent);
            return true;
        }
        return false;
    }

    public static void Break()
    {
        if ( null != main)
        {
            main.OnBreak();
        }
    }
};
