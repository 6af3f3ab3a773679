/*
 * Container for the lobby tiles, indexed by BTN so that slot i of uiMissionLobbyItemList is the
 * tile for (BTN)i. Apply gives each tile its count and connects its click to OnClickAction.
 * OnClickAction plays a sound and forwards the sub-scene type to the onClickAction that
 * MissionLobbyUI sets.
 */
using UnityEngine;
using System;

#region 미션 로비 선택 정보
public class MissionLobbySelectUI : UIBase
{
    public enum BTN
    {
        Mission = 0,
        Achievement,
        Collection,
        HallofFame,
        ClubMission,
        Max
    }

    [SerializeField]
    MissionLobbyItemUI[] uiMissionLobbyItemList;

    [SerializeField]
    GameObject go_EventGroup;

    public Action<MissionSubScene.Type> onClickAction;

    public override void Init()
    {
        base.Init();

        // The array must have at least BTN.Max slots, and null slots are skipped.
        for (int i = 0; i < (int)BTN.Max; ++i)
        {
            if (uiMissionLobbyItemList[i] != null)
                uiMissionLobbyItemList[i].Init();
        }

        UIUtil.SetActive(go_EventGroup, false);    
    }
    public override bool Shuts() { return base.Shuts(); }
    public override void Clear() { base.Clear(); }

    public void Apply(int daily, int achievement, int collection)
    {
        // achieveCount carries over between iterations, so every slot sets it in the switch.
        // HallofFame and ClubMission receive 0.
        int achieveCount = 0;
        for (int i = 0; i < (int)BTN.Max; ++i)
        {
            if (uiMissionLobbyItemList[i] != null)
            {
                switch ((BTN)i)
                {
                    case BTN.Mission:
                        achieveCount = daily;
                        break;
                    case BTN.Achievement:
                        achieveCount = achievement;
                        break;
                    case BTN.Collection:
                        achieveCount = collection;
                        break;
                    case BTN.HallofFame:
                    case BTN.ClubMission:
                        achieveCount = 0;
                        break;
                }

                uiMissionLobbyItemList[i].Apply((BTN)i, achieveCount);
                // The tile's callback is set after its Apply, so a tile can only report clicks
                // once it has been applied through this method.
                uiMissionLobbyItemList[i].onClickAction = OnClickAction;
            }
        }

        SetEventGroup();
    }
    
    #region Event Group UI Control
    private void SetEventGroup()
    {
        // The event group is kept hidden here, as it is in Init.
        bool isArtifactEventActive = false;
        UIUtil.SetActive(go_EventGroup, isArtifactEventActive);
    }
    #endregion

    #region Action Method
    public void OnClickAction(MissionSubScene.Type btn)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (onClickAction != null)
        {
            onClickAction(btn);
        }
    }

    public void OnClickEvent()
    {
        Net.GProtocol.OnSend_R_EVENT_POPUP_INFO(0);
    }
    #endregion
}
#endregion
