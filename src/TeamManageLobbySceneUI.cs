/*
 * Hosts the lobby's tile list and relays its scene clicks. Init builds the select UI from a prefab
 * under the root object, and Apply refills it and rewires its callback. OnClickSceneType plays the
 * confirm sound before raising onClickScene.
 */
using UnityEngine;

public class TeamManageLobbySceneUI : UIBase
{
    #region Field

    [SerializeField] private GameObject goRoot_TeamManageLobby;
    
    private TeamManageLobbySelectUI uiLobbySelect;
    #endregion

    public dgClickSceneType onClickScene;

    #region [0] - 출력관련 처리

    public override void Init()
    {
        base.Init();

        uiLobbySelect = UIBase.MakeUI<TeamManageLobbySelectUI>(goRoot_TeamManageLobby, new UIResc(AppResc.prefab_TMLobbySelect));
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        if (uiLobbySelect != null)
        {
            uiLobbySelect.Apply();
            // Assigned after the fill on every Apply, so the list always calls back into this
            // object.
            uiLobbySelect.onClickAction = OnClickSceneType;
        }
    }

    public void Adjust() { }

    public void Refresh() { }

    public void OnClick_Back() { }
    #endregion

    #region event

    public void OnClickSceneType(TeamManageSubScene.Type type)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickScene != null) onClickScene(type);
    }
    public delegate void dgClickSceneType(TeamManageSubScene.Type tabType, bool bForce = false);
    #endregion
}
