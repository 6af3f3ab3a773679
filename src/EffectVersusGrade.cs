/*
 * Plays the versus rank grade effect for a new week, a promotion or a demotion. Apply fills the
 * previous, current and next grade icons from the point table and sets a description for the type.
 * It then stops and rewinds the animation and plays the clip for that type. Update watches the
 * flag set there and hides the object once the animation is no longer playing. Open activates the
 * UI through MainUI and applies at once, without calling Init.
 */
using UnityEngine;

public class EffectVersusGrade : UIBase {
    /// <summary>
    /// Values 0 to 2 match the clip indexes used by SetActiveEff; None has no clip.
    /// </summary>
    public enum Type {
        None = -1,
        NewWeek = 0,
        Up = 1,
        Down = 2,
    }

    //============================================================================
    //  <Inspector>
    //============================================================================
    [SerializeField]
    private RankGradeIconUI uiPrevRankGrade;

    [SerializeField]
    private RankGradeIconUI uiCurrRankGrade;

    [SerializeField]
    private RankGradeIconUI uiNextRankGrade;

    [SerializeField]
    private UILabel label_Desc;

    [SerializeField]
    private Animation anim;

    [SerializeField]
    private AnimationClip[] clips;

    //============================================================================
    private bool isActivateEff;

    //============================================================================
    //  <Init>
    //============================================================================
    public override void Init() {
        base.Init();

        isActivateEff = false;
    }

    public override void Clear() {
        base.Clear();
    }

    public void Update() {
        // IsAnimEnd returns true while the animation plays, so this hides the object on the first
        // frame after playback stops.
        if (isActivateEff && !IsAnimEnd()) {
            isActivateEff = false;
            gameObject.SetActive(false);
        }
    }

    //============================================================================
    //  <Field Methods>
    //============================================================================
    public void Apply(VersusInfo info, Type type) {
        SetGradeUIs(info, type);
        SetDesc(info, type);
        SetActiveEff(type);
    }

    private void SetGradeUIs(VersusInfo info, Type type) {
        // A new week takes its starting grade from the result's rank point; other types take it
        // from the old rank point. Example: NewWeek with result point 1200 looks up 1200 for the
        // previous icon.
        int rankPoint = type == Type.NewWeek ? info.resultInfo.rankPoint : info.oldRankPoint;
        var dataPrev = VersusUserGroupPointTBL.GetData(info.modeType, rankPoint);
        // A missing previous entry skips all three icons, and a missing current entry updates only
        // the previous icon.
        if (dataPrev == null) {
            return;
        }

        uiPrevRankGrade.Apply(dataPrev, 0);

        var dataCurr = VersusUserGroupPointTBL.GetData(info.modeType, info.nowRankPoint);
        if (dataCurr == null) {
            return;
        }

        uiCurrRankGrade.Apply(dataCurr, 0);
        uiNextRankGrade.Apply(dataCurr, 0);
    }

    private void SetDesc(VersusInfo info, Type type) {
        // None matches no case and leaves the description unchanged.
        switch (type) {
            case Type.NewWeek:
                var data = VersusUserGroupPointTBL.GetData(info.modeType, info.nowRankPoint);
                if (data != null) {
                    UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(913035, Manage.Utility.GetString(data.classNameStringID)));
                }
                break;

            case Type.Up:
                UIUtil.SetLabel(label_Desc, 913036);
                break;

            case Type.Down:
                UIUtil.SetLabel(label_Desc, 913037);
                break;
        }
    }

    private void SetActiveEff(Type type) {
        if(SetAnimation()) {
            switch (type) {
                case Type.NewWeek:
                    if (null != clips[0]) {
                        anim.Play(clips[0].name);
                    }
                    break;

                case Type.Up:
                    if (null != clips[1]) {
                        anim.Play(clips[1].name);
                    }
                    break;

                case Type.Down:
                    if (null != clips[2]) {
                        anim.Play(clips[2].name);
                    }
                    break;
            }

            // The flag is set even when no clip was played, for None or a null clip, so the next
            // Update finds nothing playing and hides the object.
            isActivateEff = true;
        }
    }

    //============================================================================
    //  <etc Methods>
    //============================================================================
    private bool SetAnimation() {
        if(null == anim) {
            return false;
        }

        // Autoplay is turned off and the animation is stopped and rewound so a reused UI starts
        // each clip from its beginning.
        anim.playAutomatically = false;
        anim.Stop();
        anim.Rewind();

        return true;
    }

    public bool IsAnimEnd() {
        if (null != anim) {
            return anim.isPlaying;
        }

        return false;
    }

    //============================================================================
    //  <Static-Methods>
    //============================================================================
    public static EffectVersusGrade Open(VersusInfo info, Type type) {
        var ui = MainUI.ActiveUI<EffectVersusGrade>(UI.VersusGrade, 
                                            new UIResc("EffectUI/EffectVersusGrade"), 
                                            true, false);

        if (null != ui) {
            ui.Apply(info, type);
        }

        return ui;
    }

    public static void Close() {
        MainUI.RemoveUI(UI.VersusGrade);
    }
} //	end of class EffectVersusGrade
