/*
 * Controls the mission scene's UI panels. Init reserves one panel slot per sub-scene type before
 * the base initialization. ActiveUI maps a sub-scene type to its panel class and resource path and
 * activates that panel under this object; for example, Mission loads "Mission/DailyMissionUI" into
 * slot 1. InActiveUI deactivates the panel in the same slot. Slot numbers are the enum values, so
 * the enum, the slot count and both switches must stay in step.
 */
using UnityEngine;
////////////////////////////////////////////////////////////////////////////////
// ui controller
//
public class MissionSceneUI : UIManager
{
    #region 기본함수
    public override void Init()
    {
        // Max is 6 with the current enum, which gives slots 0 to 5.
        NewBases((int)MissionSubScene.Type.Max);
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
    #endregion

    #region UI관련
    public UIBase ActiveUI(MissionSubScene.Type type)
    {
        switch (type)
        {
            case MissionSubScene.Type.Achievement:      return Active<AchievementUI>((int)MissionSubScene.Type.Achievement, new UIResc("Mission/AchievementUI"), gameObject, false, true);
            case MissionSubScene.Type.Mission:          return Active<DailyMissionUI>((int)MissionSubScene.Type.Mission, new UIResc("Mission/DailyMissionUI"), gameObject, false, true);
			case MissionSubScene.Type.HallofFame:		return Active<HallofFameUI>((int)MissionSubScene.Type.HallofFame, new UIResc("Mission/HallofFameUI"), gameObject, false, true);
			case MissionSubScene.Type.Collection:       return Active<CollectionUI>((int)MissionSubScene.Type.Collection, new UIResc("Mission/CollectionUI"), gameObject, false, true);
            case MissionSubScene.Type.Lobby:            return Active<MissionLobbyUI>((int)MissionSubScene.Type.Lobby, new UIResc("Mission/MissionLobbyUI"), gameObject, false, true);
            case MissionSubScene.Type.ClubMission:      return Active<ClubMissionUI>((int)MissionSubScene.Type.ClubMission, new UIResc("Mission/ClubMissionUI"), gameObject, false, true);
        }
        // Max, or any value not listed above, returns null.
        return null;
    }

    public void InActiveUI(MissionSubScene.Type type)
    {
        // Types not listed in this switch do nothing.
        switch (type)
        {
            case MissionSubScene.Type.Achievement: Inactive<AchievementUI>((int)MissionSubScene.Type.Achievement); break;
            case MissionSubScene.Type.Mission: Inactive<DailyMissionUI>((int)MissionSubScene.Type.Mission); break;
			case MissionSubScene.Type.HallofFame: Inactive<HallofFameUI>((int)MissionSubScene.Type.HallofFame); break;
			case MissionSubScene.Type.Collection: Inactive<CollectionUI>((int)MissionSubScene.Type.Collection); break;
            case MissionSubScene.Type.Lobby: Inactive<MissionLobbyUI>((int)MissionSubScene.Type.Lobby); break;
            case MissionSubScene.Type.ClubMission: Inactive<ClubMissionUI>((int)MissionSubScene.Type.ClubMission); break;
        }
    }
    #endregion
}
