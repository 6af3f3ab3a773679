/*
 * Scene entry for the step mission screen. On Start it pushes itself onto the scene stack, creates
 * the protocol and opens StepMissionSceneUI, wiring the UI's start, info, reward and finish events
 * to the matching protocol sends. Before the mission starts, the UI is filled from the mission
 * uID; once it has started, the scene requests mission info instead. Adjust, OnFinish and OnApply
 * pass results on to the UI, and OnDestroy drops the protocol and clears the UIs.
 */
using UnityEngine;

public class StepMissionScene : MonoBehaviour, IScene 
{
	public StepMissionSceneUI			sceneUI			{ get; private set; }
	public StepMissionSceneProtocol		sceneProtocol	{ get; private set; }

	private StepMissionInfo stepMissionMgr	{ get{ return Singleton<AchievementManager>.Inst.stepMission; } }

	//------------------------------------------------------------------------------------
	void Start() { AppScene.Push(this); Initialize(); }
	void OnDestroy() { Destroy(); }
	public bool OnBack() 
	{
		// Back is refused until the UI exists, and is then left to the UI's Shuts.
		if( null == sceneUI ) return false;
		return sceneUI.Shuts();
	}
	public bool OnMove(int subScene) { return true;	}

	//------------------------------------------------------------------------------------
	private void Initialize()
	{
		sceneProtocol = new StepMissionSceneProtocol();
		if( false == sceneProtocol.Initialize(this) )
		{
		}

		sceneUI = MainUI.ActiveUI<StepMissionSceneUI>( UI.StepMissionScene, new UIResc("Mission/StepMissionSceneUI"), true, false );
		if( null != sceneUI )
		{
			// The UI is filled here only before the start; a started mission sends the info
			// request below instead.
			if( !stepMissionMgr.isStarted ) sceneUI.Apply(stepMissionMgr.uID);
			sceneUI.onMissionStart = this.OnMissionStart;
			sceneUI.onMissionInfo = this.OnMissionInfo;
			sceneUI.onMissionReward = this.OnMissionReward;
			sceneUI.onMissionFinish = this.OnMissionFinish;
		}

		if( stepMissionMgr.isStarted ) {
			OnMissionInfo();
		}

		MainTopUI.Active( true );
		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetStringFormat(938041, new object[1]{Manage.Utility.GetString(stepMissionMgr.nameID)}));
	}

	//--------------------------------------------------------------------------
	public void Adjust(bool isStart = false) { sceneUI.OnAdjust(isStart); }
	public void OnFinish(PlayerBase pb, int mID) { sceneUI.OnFinish(pb, mID); }
	public void OnApply() { sceneUI.Apply( stepMissionMgr.uID ); }

	/// <summary>
	/// The selection is narrowed to a byte for the packet.
	/// </summary>
	void OnMissionStart(int _id, int _select) { sceneProtocol.OnSend_R_STEP_MISSION_START( _id, (byte)_select ); }
	void OnMissionInfo() { sceneProtocol.OnSend_R_STEP_MISSION_INFO(); }
	void OnMissionReward(int _recvIndex) { sceneProtocol.OnSend_R_STEP_MISSION_REWARD( _recvIndex ); }
	void OnMissionFinish() { sceneProtocol.OnSend_R_STEP_MISSION_FINISH(); }

	//------------------------------------------------------------------------------------
	private void Destroy()
	{
		if( null != sceneProtocol ) { sceneProtocol.Destroy(); sceneProtocol = null; }
		if( null != sceneUI ) { sceneUI = null; MainUI.CleanUIs(); }
	}
}
