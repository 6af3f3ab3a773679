/*
 * Drives the grid of lobby tiles, one per BTN value, plus an event banner and an
 * integration-record button. Init and Apply walk the tile array by BTN index, so tile i gets kind
 * (BTN)i. Apply also hooks each tile's click to OnClickAction, which forwards to this list's own
 * onClickAction.
 */
using System;
using UnityEngine;

public class TeamManageLobbySelectUI : UIBase
{
    #region field

    public enum BTN
    {
        Roster_A = 0,
        Roster_B,
        PlayerUpgrade,
        PlayerTrade,
        PlayerInven,
        EquipManage,
        StaffInven,
        StaffManage,
        /// <summary>
        /// Max is the number of real kinds and the loop bound; the tile array needs at least that
        /// many entries, though entries may be null.
        /// </summary>
        Max
    }


    [SerializeField] private TeamManageLobbyItemUI[] uiTeamManageLobbyItemList;

    [SerializeField] private GameObject go_EventGroup;
    [SerializeField] private UILabel label_Event;
    #endregion

    public System.Action<TeamManageSubScene.Type> onClickAction;

    #region [0] - 출력관련 처리

    public override void Init()
    {
        base.Init();

        for (int i = 0; i < (int)BTN.Max; ++i)
        {
            if (uiTeamManageLobbyItemList[i] != null)
            {
                uiTeamManageLobbyItemList[i].Init();
            }
        }

        UIUtil.SetActive(go_EventGroup, false);
        UIUtil.SetLabel(label_Event, 900923);
        UIUtil.SetLabel(this.transform, "LabelGx_IntegrationMove", 940025);
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }   

    /// <summary> Set된 일부 정보들을 갱신함. </summary>
    public void Apply()
    {
        for (int i = 0; i < (int)BTN.Max; ++i)
        {
            if (uiTeamManageLobbyItemList[i] != null)
            {
                uiTeamManageLobbyItemList[i].Apply((BTN)i);
                uiTeamManageLobbyItemList[i].onClickAction = OnClickAction;
            }
        }

        SetEventGroup();
    }

    private void SetEventGroup()
    {
        // The banner's visibility follows the training manager's lobby data on each Apply.
        UIUtil.SetActive(go_EventGroup, Singleton<TrainingManager>.Inst.lobbyData.isEvent);
    }
    #endregion

    #region event

    public void OnClickAction(TeamManageSubScene.Type btn)
    {
        if (onClickAction != null) onClickAction(btn);
    }

    public void OnClickEvent()
    {
        Net.GProtocol.OnSend_R_EVENT_POPUP_INFO(0);
    }

    public void OnClickIntegrationRecord()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Leaves team management for the integration record scene after the sound plays.
        AppScene.Load(SceneType.IntegrationRecordScene);
    }
    #endregion
}
