/*
 * Lobby screen. Init builds a MissionLobbySelectUI from a prefab under goRoot_MissionLobby.
 * ApplyLobby passes it the three counts and routes its tile clicks to SceneChangeAction. The step
 * mission button is shown only when define data is present, its content comes from the prefab for
 * that step mission ID, and pressing it loads the step mission scene.
 */
using UnityEngine;
using System;
using Net;

#region 미션 로비 정보
public class MissionLobbyUI : UIBase
{
    #region components
    [SerializeField] GameObject goRoot_MissionLobby;
    [SerializeField] UIButton btn_StepMission;

    MissionLobbySelectUI uiLobbySelect;
    #endregion

    #region delgates
    public Action<MissionSubScene.Type> SceneChangeAction;
    #endregion

    #region function
    public override void Init()
    {
        base.Init();
        uiLobbySelect = MakeUI<MissionLobbySelectUI>(goRoot_MissionLobby, new UIResc(AppResc.prefab_MissionSelect));
    }

    public override bool Shuts() { return base.Shuts(); }
    public override void Clear() { base.Clear(); }

    public void ApplyLobby(int daily, int achievement, int collection, StepMissionDefineDate data)
    {
        if (uiLobbySelect != null)
        {            
            uiLobbySelect.Apply(daily, achievement, collection);
            // The callback is assigned on every apply, so tile clicks always reach
            // SceneChangeAction, which MissionLobby sets in Enter.
            uiLobbySelect.onClickAction = OnSceneChangeAction;
        }

        UIUtil.SetActive(btn_StepMission, (data == null) ? false : true);
        if (data != null)
        {
            GameObject stepmission = AppPrefeb.Utility.GetStepMissionPrefeb(data.nStepMissionID);
            // If no prefab exists for the ID, the button stays visible with whatever content it
            // already had.
            if (stepmission != null)
            {
                UIUtil.GetPrefab(btn_StepMission.gameObject, stepmission);
            }
        }
    }
    #endregion

    #region Action Methods
    public void OnSceneChangeAction(MissionSubScene.Type type)
    {
        // There is no null check, so SceneChangeAction must be assigned before any tile can be
        // clicked.
        SceneChangeAction(type);
    }
    public void OnStepMission()
    {
        AppScene.Load(SceneType.StepMissionScene);
    }
    #endregion
}
#endregion
