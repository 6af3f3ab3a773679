/*
 * Wraps the lobby screen. Init builds the GameModeSelectUI under goRoot_GameMode. Apply forwards
 * lobby data to it and routes its taps to onClickAction, which GameModeScene assigns right after
 * opening this UI. Apply does nothing until Init has built the select UI.
 */
using UnityEngine;

public class GameModeSceneUI : UIBase
{
    // private
    GameModeSelectUI uiGameModeSelect;

    [SerializeField] GameObject goRoot_GameMode = null;

    public System.Action<GameModeSelectUI.BTN, object> onClickAction = null;


    #region Unity Functions

    // 초기화
    public override void Init()
    {
        base.Init();

        uiGameModeSelect = MakeUI<GameModeSelectUI>(goRoot_GameMode, new UIResc(AppResc.prefab_GameModeSelect));
    }
    #endregion

    // 종료
    public override bool Shuts()
    {
        return base.Shuts();
    }


    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(Net.GameModeLobbyInfo info)
    {
        if (uiGameModeSelect != null)
        {
            uiGameModeSelect.Apply(info);
            uiGameModeSelect.onClickAction = OnClickAction;
        }
    }

    public void OnClickAction(GameModeSelectUI.BTN btn, object obj)
    {
        // Invoked without a null check, so it relies on GameModeScene having set onClickAction.
        onClickAction(btn, obj);
    }

}
