/*
 * Hosts a player awaken result by combining the flat 2D panel with a separate 3D effect object.
 * Open activates the UI and then calls Init and Apply in that order, because Apply uses the
 * children created in Init. A close request from the 2D panel is ignored for the first seven
 * seconds after Apply.
 */
using System;
using UnityEngine;

public class EffectPlayerAwakenResultBoxUI : UIBase
{
    public EffectPlayerAwaken2D uiAwaken2D { get; private set; }
    public EffectPlayerAwaken3D uiAwaken3D { get; private set; }

    [SerializeField]
    private EffectPlayerAwaken2D prefab_Awaken2D;
    [SerializeField]
    private EffectPlayerAwaken3D prefab_Awaken3D;

    private DateTime startTime;

    public override void Init()
    {
        base.Init();

        if (uiAwaken2D == null)
            uiAwaken2D = UIUtil.GetPrefab<EffectPlayerAwaken2D>(gameObject, new UIResc(prefab_Awaken2D), true);

        if (null != uiAwaken2D)
        {
            uiAwaken2D.Init();
            // Routes the 2D panel's close button here so the timing rule in IsClose applies.
            uiAwaken2D.onClickClose = OnClickClose;
        }

        if (uiAwaken3D == null)
            uiAwaken3D = GameObject.Instantiate(prefab_Awaken3D);

        if (null != uiAwaken3D)
        {
            uiAwaken3D.transform.localPosition = Vector3.zero;
            uiAwaken3D.Init();
        }
    }

    /// <summary>
    /// Returns true whatever the base call yields.
    /// </summary>
    public override bool Shuts()
    {
        base.Shuts();
        
        return true;
    }

    public void Apply(Net.PlayerAwakenResultInfo awakenResult)
    {
        startTime = DateTime.Now;
        uiAwaken2D.Apply(awakenResult);
        uiAwaken3D.Apply(awakenResult);
    }

    private void OnClickClose()
    {
        if(IsClose())
        {
            UIUtil.SetActive(uiAwaken3D, false);

            SetActive(false);
        }
    }

    /// <summary>
    /// True once at least 7 seconds have passed since Apply; e.g., a click 4.5 s after Apply is
    /// ignored, one at 7.1 s closes.
    /// </summary>
    private bool IsClose()
    {
        if ((DateTime.Now - startTime).TotalSeconds < 7)
            return false;

        return true;
    }

    public static EffectPlayerAwakenResultBoxUI Open(Net.PlayerAwakenResultInfo awakenResult)
    {
        var instance = MainUI.ActiveUI<EffectPlayerAwakenResultBoxUI>(UI.PlayerAwakenResult, new UIResc("EffectUI/EffectPlayerAwakenResultBoxUI"), true, false);
        if (null != instance)
        {
            instance.Init();
            instance.Apply(awakenResult);
        }

        return instance;
    }
}
