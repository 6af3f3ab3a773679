/*
 * Runs the achievement screen as a mission sub-scene and sends reward claims to the server. Enter
 * switches the scene, opens the achievement UI and gives it SendReward and AllReward as its
 * callbacks, then asks the server for achievement info; Exit closes the UI and drops the
 * reference.
 */
using System;
using System.Collections.Generic;
using Manage;

public class Achievement : MissionSubScene
{
    AchievementUI ui;
    public Achievement(MissionScene root, bool bRootScene, bool bBackScene) : base(root, Type.Achievement, bRootScene, bBackScene)
    {
    }
    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);
        ui = sceneUI.ActiveUI(Type.Achievement) as AchievementUI;
        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(952000));
        ui.Apply(SendReward, AllReward);

        sceneProtocol.OnSend_R_ACHIEVEMENT_INFO();
    }
    public override void Exit()
    {
        sceneUI.InActiveUI(Type.Achievement);
        ui = null;
        base.Exit();
    }
    public void Refresh()
    {
        // Refresh can be called while the scene is not entered; it does nothing once Exit has
        // cleared ui.
        if (ui != null)
            ui.Refresh();
    }
    public void SendReward(int uid, int clearlevel)
    {
        List<int> lstUID = new List<int>();
        List<int> lstClrearLevel = new List<int>();
        lstUID.Add(uid);
        lstClrearLevel.Add(clearlevel);
        sceneProtocol.OnSend_R_ACHIEVEMENT_REWARD(lstUID, lstClrearLevel);
    }
    void AllReward()
    {
        List<int> lstUID = new List<int>();
        List<int> lstClrearLevel = new List<int>();

        foreach (KeyValuePair<int, AchievementData> kvp in Singleton<AchievementManager>.Inst.m_achieveList)
        {
            // Clear levels run 0 to 4, one per condition slot, so a level of 5 or more has nothing
            // left to claim.
            if (kvp.Value.nClearLevel >= 5)    continue;

            // Claims each consecutive reached level from the current one; e.g. level 2, progress
            // 50, conditions 30 and 60 at slots 2 and 3: slot 2 is claimed, then 60 > 50 stops the
            // loop.
            for (int i = kvp.Value.nClearLevel; i < 5; i++)
            {
                if (kvp.Value.missionAchieveData.nMission_Condition[i] <= kvp.Value.nProgress)
                {
                    lstUID.Add(kvp.Value.UID);
                    // Every entry records the level i being claimed, so an achievement with several
                    // reached levels sends each of those levels once.
                    lstClrearLevel.Add(i);
                }
                else
                    break;
            }
        }
        // An empty claim list sends no request.
        if (lstUID.Count > 0)
            sceneProtocol.OnSend_R_ACHIEVEMENT_REWARD(lstUID, lstClrearLevel);
    }
}
