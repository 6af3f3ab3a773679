/*
 * Top-level UI of the option scene: tab toggles, header labels, a tutorial notice marker and the
 * child panels. ActiveUI and InActiveUI map each sub-scene type to a fixed slot from 0 to 3 and
 * its resource path, and sub-scenes call them in Enter and Exit. Tab handlers play a click sound
 * and forward the chosen type through SceneChangeAction, which OptionScene sets to its
 * StateChange. Repeated taps on the staff roll tab switch the game language between KOR and CHI.
 */
using UnityEngine;

using Manage;
using LitJson;

public class OptionSceneUI : UIManager
{
    [SerializeField]
    UIToggle[] Toggle_main;

    [SerializeField]
    UILabel[] label;

    [SerializeField]
    GameObject TutorialNotice;

    public System.Action<OptionSubScene.Type> SceneChangeAction;

    /// <summary>
    /// Counts staff roll tab taps in a row; each of the other tab handlers resets it to 0.
    /// </summary>
    private int EditModeCount = 0;
    /// <summary>
    /// ActiveUI uses only slots 0 to 3 of the six set up by NewBases.
    /// </summary>
    public override void Init()
    {
        Refresh();
        NewBases(6);
        base.Init();
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }


    public void Refresh()
    {
        UIUtil.SetLabel(label[0], 991000); //설정
        UIUtil.SetLabel(label[1], 991001); //메뉴얼
        UIUtil.SetLabel(label[2], 992000); //스탭롤
        UIUtil.SetLabel(label[3], 991003); //버전


        // The notice is shown while the tutorial is not complete.
        TutorialNotice.SetActive(Singleton<TutorialManager>.Inst.IsComplete() == false);
    }

    public void OnChange(OptionSubScene.Type type)
    {
        // Tabs are indexed by the enum value, so Toggle_main must be ordered common, environment,
        // tutorial, staffroll.
        Toggle_main[(int)type].value = true;
    }

    public UIBase ActiveUI(OptionSubScene.Type type)
    {
        switch (type)
        {
            case OptionSubScene.Type.common:
                {
                    return Active<OptionCommonUI>(0, new UIResc("Option/common"), this.gameObject);
                }
            case OptionSubScene.Type.environment:
                {
                    return Active<OptionEnvironmentUI>(1, new UIResc("Option/Environment"), this.gameObject);
                }
            case OptionSubScene.Type.tutorial:
                {
                    return Active<OptionTutorialUI>(2, new UIResc("Option/Tutorial"), this.gameObject);
                }
            case OptionSubScene.Type.staffroll:
                {
                    return Active<OptionStaffRollUI>(3, new UIResc("Option/Staffroll"), this.gameObject);
                }
        }

        // Max or any other value returns null, and callers such as OptionStaffRoll.Enter then
        // receive null.
        return null;
    }

    public void InActiveUI(OptionSubScene.Type type)
    {
        switch (type)
        {
            case OptionSubScene.Type.common:
                {
                    Inactive<OptionCommonUI>(0);
                }
                break;
            case OptionSubScene.Type.environment:
                {
                    Inactive<OptionEnvironmentUI>(1);
                }
                break;
            case OptionSubScene.Type.tutorial:
                {
                    Inactive<OptionTutorialUI>(2);
                }
                break;
            case OptionSubScene.Type.staffroll:
                {
                    Inactive<OptionStaffRollUI>(3);
                }
                break;
        }
    }

    #region 이벤트 콜백
    public void OnChangeCommonTab()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SceneChangeAction(OptionSubScene.Type.common);

        EditModeCount = 0;
    }

    public void OnChangeEnvironmentTab()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SceneChangeAction(OptionSubScene.Type.environment);

        EditModeCount = 0;
    }

    public void OnChangeTutorialTab()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SceneChangeAction(OptionSubScene.Type.tutorial);

        EditModeCount = 0;
    }
    public void OnChangeStaffrollTab()
    {
        // The check runs before the increment. Taps 1 to 10 raise the count to 10, so the eleventh
        // tap in a row flips the language, stores it, refreshes the labels and resets the count,
        // which then becomes 1. Any language other than KOR becomes KOR.
        if(EditModeCount >= 10)
        {
            EditModeCount = 0;
            if (GameSetting.Language == GameSetting.LANGUAGE.KOR)
                GameSetting.Language = GameSetting.LANGUAGE.CHI;
            else
                GameSetting.Language = GameSetting.LANGUAGE.KOR;

            GameSetting.UpdateSetting(SettingType.Language, (int)GameSetting.Language);

            Refresh();
        }

        EditModeCount += 1;

        AppSound.PlayUISound(UIEffectSound.Ok);
        SceneChangeAction(OptionSubScene.Type.staffroll);
    }

    #endregion 
}
