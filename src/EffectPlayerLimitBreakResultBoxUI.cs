/*
 * Opens a limit-break result box that pairs a 2D result panel, built inside this UI, with a 3D
 * effect object, and feeds both the same result. Open activates the box through MainUI. Init then
 * creates or reuses both children and wires the 2D panel's close click back here, and Apply
 * records the start time. A close click is honoured only once nine seconds have passed since that
 * Apply. Closing, like Shuts, also hides the 3D object explicitly.
 */
using UnityEngine;

public class EffectPlayerLimitBreakResultBoxUI : UIBase {
    //============================================================================
    //  <Prefab>
    //============================================================================
    [SerializeField]
    private EffectPlayerLimitBreak2D prefab_LimitBreak2D;

    [SerializeField]
    private EffectPlayerLimitBreak3D prefab_LimitBreak3D;

    //============================================================================
    //  <UI>
    //============================================================================
    public EffectPlayerLimitBreak2D uiLimitBreak2D { get; private set; }

    public EffectPlayerLimitBreak3D uiLimitBreak3D { get; private set; }

    private System.DateTime startTime;

    //============================================================================
    //  <Init>
    //============================================================================
    public override void Init() {
        base.Init();

        // Children are created only on the first Init; later Opens reuse them, re-run their Init
        // and rewire the close callback.
        if (uiLimitBreak2D == null) {
            uiLimitBreak2D = UIUtil.GetPrefab<EffectPlayerLimitBreak2D>(gameObject, new UIResc(prefab_LimitBreak2D), true);
        }

        if (null != uiLimitBreak2D) {
            // The clone copies the prefab's disabled flag (Resources/Prefabs): the live view runs.
            uiLimitBreak2D.enabled = true;
            uiLimitBreak2D.Init();
            uiLimitBreak2D.onClickClose = OnClickClose;
        }

        if (uiLimitBreak3D == null) {
            // The clone is instantiated without a parent, so it sits outside the box's hierarchy
            // and a localPosition of zero puts it at the world origin. That is why Shuts and
            // OnClickClose hide it themselves.
            uiLimitBreak3D = Instantiate(prefab_LimitBreak3D);
        }

        if (null != uiLimitBreak3D) {
            uiLimitBreak3D.transform.localPosition = Vector3.zero;
            uiLimitBreak3D.Init();
        }
    }

    public override bool Shuts() {
        UIUtil.SetActive(uiLimitBreak3D, false);
        base.Shuts();
        return true;
    }

    //============================================================================
    //  <Public-Methods>
    //============================================================================
    public void Apply(Net.PlayerLimitBreakInfo limitInfo) {
        // Resets the close timer on every Apply, so a second result restarts the nine-second wait.
        startTime = System.DateTime.Now;
        uiLimitBreak2D.Apply(limitInfo);
        uiLimitBreak3D.Apply(limitInfo);
    }

    //============================================================================
    //  <Private-Methods>
    //============================================================================
    private void OnClickClose() {
        if (IsClose()) {
            UIUtil.SetActive(uiLimitBreak3D, false);
            SetActive(false);
        }
    }

    private bool IsClose() {
        // Example: a click 4 seconds after Apply returns false and is ignored, while a click at 10
        // seconds returns true.
        if ((System.DateTime.Now - startTime).TotalSeconds < 9) {
            return false;
        }

        return true;
    }

    //============================================================================
    //  <Static-Methods>
    //============================================================================
    public static EffectPlayerLimitBreakResultBoxUI Open(Net.PlayerLimitBreakInfo limitInfo) {
        var ui = MainUI.ActiveUI<EffectPlayerLimitBreakResultBoxUI>(
                        UI.PlayerLimitBreakResult,
                        new UIResc("EffectUI/PlayerLimitBreak/EffectPlayerLimitBreakResultBoxUI"),
                        true, false);

        if (null != ui) {
            ui.Init();
            ui.Apply(limitInfo);
        }

        return ui;
    }
} //	end of class EffectPlayerLimitBreakResultBoxUI
