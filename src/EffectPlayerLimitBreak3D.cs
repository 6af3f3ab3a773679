/*
 * Shows the 3D part of a player limit-break result. Apply ignores null or invalid info; otherwise
 * it makes the effect active and turns on exactly one of the success or failure groups, chosen by
 * isSuccess.
 */
using UnityEngine;

public class EffectPlayerLimitBreak3D : UIBase {
    //============================================================================
    //  <Inspector>
    //============================================================================
    [SerializeField]
    private GameObject rootSuccessGroup;

    [SerializeField]
    private GameObject rootFailedGroup;

    //============================================================================
    //  <Field Methods>
    //============================================================================
    public void Apply(Net.PlayerLimitBreakInfo limitInfo) {
        if (limitInfo == null || !limitInfo.isValid)
            return;

        SetActive(true);
        SetResultActive(limitInfo);
    }

    private void SetResultActive(Net.PlayerLimitBreakInfo limitInfo) {
        // The two groups get opposite flags, so a success result hides the failure group and a
        // failure result hides the success group.
        UIUtil.SetActive(rootSuccessGroup, limitInfo.isSuccess);
        UIUtil.SetActive(rootFailedGroup, !limitInfo.isSuccess);
    }
}
