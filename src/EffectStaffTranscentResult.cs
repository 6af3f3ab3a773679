/*
 * Shows the result of a staff transcendence: the card before and after, either a success group
 * with both emblems or a failure group, and the matching sound. Open activates the UI through
 * MainUI. Setup then creates the two cards once and sets the fixed labels, and Apply fills both
 * cards and switches the groups. Success and Fail are serializable inspector groups, each owning
 * one root that Apply shows or hides, so exactly one of them is visible. Closing deactivates the
 * UI through MainUI.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class EffectStaffTranscentResult : UIBase {
    //============================================================================
    //	Inspector Data Fields
    //============================================================================
    [SerializeField]
    private GameObject prevCardRoot;
    [SerializeField]
    private StaffFrontCardUI prefab_prevCard;

    [SerializeField]
    private GameObject currCardRoot;
    [SerializeField]
    private StaffDualCardUI prefab_currCard;

    /// <summary>
    /// Both cards are held as their shared StaffCardUI base, although they are built from different
    /// prefabs (a front card and a dual card), so Apply treats them alike.
    /// </summary>
    private StaffCardUI prevCard;
    private StaffCardUI currCard;

    [SerializeField]
    private Success successGroup;

    [SerializeField]
    private Fail failGroup;

    //============================================================================
    //	Init Methods
    //============================================================================
    public void Setup() {
        if (null == prevCard) {
            // Created only once. It is parented under its root when one is set, or left without a
            // parent when the root is missing.
            prevCard = UnityEngine.Object.Instantiate(prefab_prevCard, null != prevCardRoot ? prevCardRoot.transform : null);
        }

        if (null == currCard) {
            currCard = UnityEngine.Object.Instantiate(prefab_currCard, null != currCardRoot ? currCardRoot.transform : null);
        }

        SetStaticUI();
    }

    //============================================================================
    //	Render Methods
    //============================================================================
    private void SetStaticUI() {
        // Labels are found by child name under this transform and given fixed text on each Setup.
        UIUtil.SetLabel(transform, "Label_Touch", 929838);
        UIUtil.SetLabel(transform, "Label_TranscentSuccessResult", 929836);
        UIUtil.SetLabel(transform, "Label_TranscentFailResult", 929837);
    }

    public void Apply(bool isSuccess, StaffBase prevStaff, StaffBase currStaff) {
        if (null != prevCard) {
            prevCard.Apply(prevStaff);
        }

        if (null != currCard) {
            currCard.Apply(currStaff);
        }

        // Both groups get the same flag: Success shows its root on true and Fail shows its root on
        // false.
        successGroup.Apply(isSuccess, prevStaff, currStaff);
        failGroup.Apply(isSuccess);

        if (isSuccess) {
            AppSound.PlayUISound(UIEffectSound.Staff_Transcent_Success);
        }
        else {
            AppSound.PlayUISound(UIEffectSound.Staff_Transcent_Fail);
        }
    }

    //============================================================================
    //	Actions
    //============================================================================
    public void OnClickClose() {
        // Delegates to the static Close, which asks MainUI to deactivate this UI by its id.
        Close();
    }

    //============================================================================
    //	Static Methods
    //============================================================================
    public static EffectStaffTranscentResult Open(bool isSuccess, StaffBase prevStaff, StaffBase currStaff) {
        var ui = MainUI.ActiveUI<EffectStaffTranscentResult>(UI.StaffTranscent, new UIResc("EffectUI/EffectStaffTranscentResult"), true, false);
        if (null != ui) {
            ui.Setup();
            ui.Apply(isSuccess, prevStaff, currStaff);
        }

        return ui;
    }

    public static void Close() {
        MainUI.InactiveUI<EffectStaffTranscentResult>(UI.StaffTranscent);
    }

    //============================================================================
    //	<Class> Success
    //============================================================================
    [Serializable]
    public class Success {
        [SerializeField]
        private GameObject root;
        [SerializeField]
        private UISprite sprite_CurrEmblem;
        [SerializeField]
        private UISprite sprite_PrevEmblem;

        public void SetActive(bool active) {
            UIUtil.SetActive(root, active);
        }

        public void Apply(bool isSuccess, StaffBase prevStaff, StaffBase currStaff) {
            SetActive(isSuccess);

            // On failure the group is hidden and its emblems keep their earlier sprites.
            if (false == isSuccess) {
                return;
            }

            // The previous card's emblem goes to the previous sprite and the new card's emblem to
            // the current one.
            StaffCard.Utility.SetCardIcon(sprite_PrevEmblem, StaffCard.Utility.GetKindEmblemIMG(prevStaff.emblem));
            StaffCard.Utility.SetCardIcon(sprite_CurrEmblem, StaffCard.Utility.GetKindEmblemIMG(currStaff.emblem));
        }

    } //	end of class Success

    //============================================================================
    //	<Class> Fail
    //============================================================================
    [Serializable]
    public class Fail {
        [SerializeField]
        private GameObject root;

        public void SetActive(bool active) {
            UIUtil.SetActive(root, active);
        }

        public void Apply(bool isSuccess) {
            // Inverts the flag, so the failure root is shown only when isSuccess is false.
            SetActive(!isSuccess);
        }

    } //	end of class Fail
} //	end of class EffectStaffTranscentResult
