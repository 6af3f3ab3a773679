/*
 * Runs the roster tutorial as a chain of steps. Each Play call dequeues a step, acts on the
 * team-management roster scene held in ActionObject, and stops. The first step instead loads the
 * scene and returns without stopping. SetRoaster builds four local lists from tutorial tables:
 * lineup and inventory, each split into pitchers and batters. Later steps click cards and swap
 * entries in those lists, then redraw the roster UI from them rather than from the user's real
 * roster.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Collections.Generic;

public class TutorialAction_Roaster : TutorialAction
{
	/// <summary>
	/// Play casts dequeued integers to this enum, so step data depends on this order.
	/// </summary>
	public enum Type
	{
        goTeamManagement,
        goRoaster,

        DetailPopup,
        DetailPopupClose,

        PlayerSelect1,
        PlayerSelect2,
        PlayerChange1,

        setBatter,
        BatterSelect1,
        BatterSelect2,
        BatterChange,
        Max,
	}


    public TutorialAction_Roaster(TutorialInfoTBL.TYPE type, TutorialUI parent) : base(type, parent) { }


    /// <summary>
    /// Filled only by SetRoaster; the pitcher lists drive the pitcher steps and the batter lists
    /// the batter steps.
    /// </summary>
    List<PlayerBase> lineuplist = new List<PlayerBase>();
    List<PlayerBase> invenlist = new List<PlayerBase>();


    List<PlayerBase> lineupBatterlist = new List<PlayerBase>();
    List<PlayerBase> invenBatterlist = new List<PlayerBase>();
    public override void Play(int index)
    {

        Type type = (Type)queue.Dequeue();
        currentIndex = index;
        switch (type)
        {
            // Returns before Stop, so the step stays active while the scene loads.
            case Type.goTeamManagement: AppScene.Load(SceneType.TeamManageScene); parent.Hide(index); Log.LogSystem.OnSend_TutorialRoster_Log(1); return;
            case Type.goRoaster:
				((TeamManageSceneManager)ActionObject).Change(TeamManageSubScene.Type.Roster_A);
				SetRoaster();Log.LogSystem.OnSend_TutorialRoster_Log(2);  break;

            // Opens the first lineup pitcher, since lineuplist holds only pitchers.
            case Type.DetailPopup: PlayerDetailBoxUI.Open(lineuplist[0]); Log.LogSystem.OnSend_TutorialRoster_Log(3); break;
            case Type.DetailPopupClose: MainUI.GetUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI).OnClose();  break;
			
		    case Type.PlayerSelect1:PlayerSelect(0);break;
		    case Type.PlayerSelect2:PlayerSelect(1);break;
            case Type.PlayerChange1:PlayerChange(); Log.LogSystem.OnSend_TutorialRoster_Log(4); break;

            case Type.setBatter: SetBatter(); break;

            case Type.BatterSelect1: batterSelect(0); break;
            case Type.BatterSelect2: batterSelect(1); break;
            case Type.BatterChange:  batterChange(); Log.LogSystem.OnSend_TutorialRoster_Log(5); break;
		}
        currentIndex = index; 
		Stop();
    }

	public override void Update()
	{

	}

    /// <summary>
    /// Switches the scene to the batter lineup with DH enabled and draws the batter lists.
    /// </summary>
    void SetBatter()
    {
		TeamManageRosterScene scene = ActionObject as TeamManageRosterScene;
        scene.setInfo.SetLineupType(TeamManage.Roster.LineupType.Batter);
        scene.setInfo.SetDHType(true);
        scene.rosterUI.Apply(scene.setInfo, lineupBatterlist, invenBatterlist);
    }

    /// <summary>
    /// Clicks the lineup card of the first or second batter, refreshes the roster UI, and moves the
    /// scene's change step on.
    /// </summary>
    void batterSelect(int index)
    {
        TeamManageRosterScene scene = ActionObject as TeamManageRosterScene;

        if(index == 0) scene.OnClickLineupCard(lineupBatterlist[index]);
        else scene.OnClickLineupCard(lineupBatterlist[index]);

        scene.rosterUI.Adjust(scene.setInfo, lineupBatterlist, invenBatterlist);
		scene.ApplyChangeStep();
    }

    /// <summary>
    /// Swaps batterPosition between the first two batters, as the two selections in batterSelect
    /// did. It then clears the source and destination selection and redraws.
    /// </summary>
    void batterChange()
    {
        TeamManageRosterScene scene = ActionObject as TeamManageRosterScene;

        PlayerPosition temp = lineupBatterlist[0].batterPosition;

        lineupBatterlist[0].batterPosition = lineupBatterlist[1].batterPosition;
        lineupBatterlist[1].batterPosition = temp;

		scene.setInfo.ResetDestInfo ();
		scene.setInfo.ResetSrcInfo ();


		scene.rosterUI.Apply(scene.setInfo, lineupBatterlist, invenBatterlist);
    }

	
	/// <summary>
	/// Index 0 clicks the first pitcher in the inventory and index 1 the first pitcher in the
	/// lineup. Only the lineup click advances the change step. If no pitcher is found, null is
	/// passed to the click handler.
	/// </summary>
	void PlayerSelect(int index)
	{
		TeamManageRosterScene scene = ActionObject as TeamManageRosterScene;
        PlayerBase select = null; 	
		if(index == 0)
        {
            for(int i = 0; i < invenlist.Count; i++)
                if (invenlist[i].isPitcher)
                {
                    select = invenlist[i]; break;
                }

            scene.OnClickInvenCard(select);
            scene.rosterUI.Adjust(scene.setInfo, lineuplist, invenlist);
		}
		else
        {
            for (int i = 0; i < lineuplist.Count; i++)
                if (lineuplist[i].isPitcher)
                {
                    select = lineuplist[i]; break;
                }

            scene.OnClickLineupCard(select);
            scene.rosterUI.Adjust(scene.setInfo, lineuplist, invenlist);
			scene.ApplyChangeStep();
		}
	}


	/// <summary>
	/// Finds the first pitcher in each list, falling back to index 0 if none, and swaps the two
	/// entries. The incoming player takes the outgoing player's pitcherIndex and pitcherPosition,
	/// so the lineup slot keeps its place. For example, a lineup pitcher at list index 2 with
	/// pitcherIndex 0 moves to inventory, and the newcomer at lineuplist[2] gets pitcherIndex 0.
	/// Selection is then reset and the scene returns to Wait.
	/// </summary>
	void PlayerChange()
	{
        TeamManageRosterScene scene = ActionObject as TeamManageRosterScene;
        int invenIdx = 0;
        int lineIdx = 0;
        for (int i = 0; i < invenlist.Count; i++)
            if (invenlist[i].isPitcher)
            {
                invenIdx = i; break;
            }

        for (int i = 0; i < lineuplist.Count; i++)
            if (lineuplist[i].isPitcher)
            {
                lineIdx = i; break;
            }

        
        PlayerBase temp = invenlist[invenIdx];


        invenlist[invenIdx] = lineuplist[lineIdx];

        lineuplist[lineIdx] = temp;

        lineuplist[lineIdx].pitcherIndex = invenlist[invenIdx].pitcherIndex;
        lineuplist[lineIdx].pitcherPosition= invenlist[invenIdx].pitcherPosition;
		
		scene.setInfo.ResetDestInfo ();
		scene.setInfo.ResetSrcInfo ();
        scene.rosterUI.Apply(scene.setInfo, lineuplist, invenlist);
		scene.ChangeStepState(TeamManage.Roster.StepType.Wait);
	}



	/// <summary>
	/// Table 1 gives the lineup with IDs from 1 and table 2 the inventory with IDs from 50.
	/// DHBattingOrder is one-based, so order 1 becomes index 0. Each player is sorted into the
	/// pitcher or batter list by isPitcher, and the scene starts on the pitcher view.
	/// </summary>
	void SetRoaster()
	{
        TeamManageRosterScene scene = ActionObject as TeamManageRosterScene;


        List<TutorialRosterLineupData> rosterlist = TutorialRosterLineupTBL.GetData(1);
        for (int i = 0; i < rosterlist.Count; i++)
         {
            PlayerBase player = new PlayerBase(i + 1, rosterlist[i].PlayerUID);

            if (player.isPitcher)
            {
                player.pitcherIndex = rosterlist[i].DHBattingOrder - 1;
                player.pitcherPosition = rosterlist[i].DHPosition;
                lineuplist.Add(player);
            }
            else
            {

                player.batterIndex = rosterlist[i].DHBattingOrder - 1;
                player.batterPosition = rosterlist[i].DHPosition;
                lineupBatterlist.Add(player);
            }
        }

        rosterlist = TutorialRosterLineupTBL.GetData(2);
        for (int i = 0; i < rosterlist.Count; i++)
        {
            PlayerBase player = new PlayerBase(50 + i, rosterlist[i].PlayerUID);
            if (player.isPitcher)
                invenlist.Add(player);
            else
                invenBatterlist.Add(player);
        }

        scene.setInfo.SetLineupType(TeamManage.Roster.LineupType.Pitcher);
        scene.rosterUI.Apply(scene.setInfo, lineuplist, invenlist);
	}

}
