/*
 * Runs a step-mission screen. The protocol class sends step-mission requests through Net.GProtocol
 * and routes the matching replies (info, start, reward, finish) to handlers. On success those
 * handlers update the scene and send log entries; on failure they show server-coded messages. The
 * UI class builds a reusable list of mission items and slider markers from table data for one
 * mission id. It animates a progress bar toward the cleared ratio and re-runs its end-date check
 * every second while the mission is running. Each slider marker decides which of its groups to
 * show from the shared StepMissionInfo state. Initialize must succeed before any reply arrives,
 * and Destroy hands receiving back to GlobalProtocol.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Unit;

public class StepMissionSceneProtocol : IProtocol
{	
    /// <summary>
    /// Set only by Initialize and cleared by Destroy; the receive handlers call into it directly,
    /// so they rely on Initialize having succeeded first.
    /// </summary>
    private StepMissionScene		scene		{ get; set; }
    private StepMissionSceneUI		sceneUI		{ get { return scene.sceneUI; } }
	
    private NetworkManager			netMgr		{ get { return Singleton<NetworkManager>.Inst; } }
	private CardManager				cardMgr		{ get { return Singleton<CardManager>.Inst; } }
	/// <summary>
	/// Read from the AchievementManager singleton on every access, so handlers see whatever state
	/// it holds at that moment rather than a cached copy.
	/// </summary>
	private StepMissionInfo			stepMissionInfo { get { return Singleton<AchievementManager>.Inst.stepMission; } }
    
    #region ### Interface Implements (IProtocol) ###
    /// <summary>
    /// Returns false when obj is not a StepMissionScene (a null obj also fails the `as` cast), and
    /// only then leaves the network callback untouched; on success this object becomes the receiver
    /// for all packets.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        scene = obj as StepMissionScene;
        if( null == scene) {
            Debug.LogError("[PROTOCOL] StepMissionScene object failed!");
            return false;
        }

        // register network
        netMgr.CallBackRecv(OnRecvMessage);

        return true;
    }
    /// <summary>
    /// Restoring GlobalProtocol as the receiver keeps later packets away from this object once
    /// scene is null.
    /// </summary>
    public void Destroy()
    {
        scene = null;

        // register network
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }
	#endregion

    #region ### Receiver Implements ###
	private static NetworkCallBack.OnRecvMessage			pz;

    /// <summary>
    /// Only the four step-mission answers are handled here; every other packet type is forwarded to
    /// GlobalProtocol, so general messages still work while this screen owns the callback.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
		switch( pType ) {
		case PROTOCOL_TYPE.A_STEP_MISSION_INFO:			OnRecv_A_STEP_MISSION_INFO(reader);				break;     
		case PROTOCOL_TYPE.A_STEP_MISSION_START:		OnRecv_A_STEP_MISSION_START(reader);			break;     
		case PROTOCOL_TYPE.A_STEP_MISSION_REWARD:		OnRecv_A_STEP_MISSION_REWARD(reader);			break;     
		case PROTOCOL_TYPE.A_STEP_MISSION_FINISH:		OnRecv_A_STEP_MISSION_FINISH(reader);			break;     
		default:										GlobalProtocol.OnRecvMessage(pType, reader);	break;     
		}  
    }
    #endregion
    
    #region ### Sender Implements ###
    public void OnSend_R_STEP_MISSION_INFO()
    {
        Net.GProtocol.OnSend_R_STEP_MISSION_INFO();
    }

    /// <summary>
    /// On success the scene applies the new data; server codes 1 and 2 show message ids, and any
    /// other failure is only logged.
    /// </summary>
    void OnRecv_A_STEP_MISSION_INFO(PacketRead reader)
    {
        Net.Result rt = Net.GProtocol.OnRecv_A_STEP_MISSION_INFO(reader);
        if (rt.isOK) {
			scene.OnApply();
		} else {
	        switch(rt.server)
			{
			case 1: MessageUI.Active(938067, -1f); break;   // 이미 종료된 단계임업데이트가 있습니다. 게임을 재 시작 해 주세요.
			case 2: MessageUI.Active(938068, -1f); break;   // 서버점검으로 임무 , 목표 , 이벤트가 종료되었습니다. \\n\\n자세한 사항은 [e50606]공개 했던 공지[-]를 확인해주세요.
			default: Debug.LogErrorFormat("OnRecv_A_STEP_MISSION_INFO Error : {0}", rt.ToString()); break;
			}
		}
    }

	public void OnSend_R_STEP_MISSION_START(int _id, byte _select)
	{
        Net.GProtocol.OnSend_R_STEP_MISSION_START( _id, _select );
	}

	void OnRecv_A_STEP_MISSION_START(PacketRead reader)
	{
        Net.Result rt = Net.GProtocol.OnRecv_A_STEP_MISSION_START(reader);
        if (rt.isOK) {
			// The start log is sent before the scene is adjusted, using the define table's start
			// enchant and start level.
			Log.LogSystem.OnSend_StepMission_Start_Log(stepMissionInfo.uID, stepMissionInfo.playerID, stepMissionInfo.tblDefine.btStartEnchant, stepMissionInfo.tblDefine.btStartLevel);
			scene.Adjust(true);
		} else {
	        switch(rt.server)
			{
			case 1: MessageUI.Active(938069, -1f); break;   // invalid_item		// N단계 임무에 필요한 아이템을 보유하고 있지 않습니다.
			case 2: MessageUI.Active(938067, -1f); break;   // invalid_card		// 이미 종료된 단계임업데이트가 있습니다. 게임을 재 시작 해 주세요.
			default: Debug.LogErrorFormat("OnRecv_A_STEP_MISSION_START Error : {0}", rt.ToString()); break;
			}
		}
	}

	public void OnSend_R_STEP_MISSION_REWARD(int _recvIndex)
	{
        Net.GProtocol.OnSend_R_STEP_MISSION_REWARD( _recvIndex );
	}

	void OnRecv_A_STEP_MISSION_REWARD(PacketRead reader)
	{
        Net.Result rt = Net.GProtocol.OnRecv_A_STEP_MISSION_REWARD(reader);
        // Adjust(false) refreshes the current and previous mission items instead of the full start
        // refresh, then the money display is updated.
        if (rt.isOK) {
			scene.Adjust(false);
			MainTopUI.RefreshMyMoney();
			if(stepMissionInfo.isFinish == false) {
				// Example: with currentRecvIndex 2, the push describes step 3; no push is
				// scheduled when the table has no entry for that index or the mission is finished.
				int nextclearIdx = stepMissionInfo.currentRecvIndex + 1;
				StepMissionDate.StepReward nextReward = stepMissionInfo.tblMission.FindClearCountByIndex((byte)nextclearIdx);
				if (nextReward != null) {
					string title = Manage.Utility.GetString(stepMissionInfo.nameID);
					string body = Manage.Utility.GetString(nextReward.descID);
					string push = Manage.Utility.GetStringFormat(938075, title, nextclearIdx, body);
					// The delay is nextTime.totalSeconds truncated to whole seconds.
					Singleton<Garlania.Wrapper.LocalPush>.Inst.SendMissionPush((int)stepMissionInfo.nextTime.totalSeconds, push, Garlania.Wrapper.LocalPush.LocalPushID.MissionGrow);
				}
			}
			
			// The clear log uses the reward at currentRecvIndex as it stands after the reply was
			// read, along with the table's maxClearCount.
			StepMissionDate.StepReward curReward = stepMissionInfo.tblMission.FindClearCountByIndex((byte)stepMissionInfo.currentRecvIndex);
			Log.LogStringUtility retVal = new Log.LogStringUtility();
			retVal.Add("StepMission_Reward", curReward.nRewardItemUID, curReward.nRewardItemCount);
			Log.LogSystem.OnSend_StepMission_Clear_Log(stepMissionInfo.uID, retVal.ToString("StepMission_Reward", Log.LogStringUtility.StringFormat.Hyphen), stepMissionInfo.currentRecvIndex, stepMissionInfo.tblMission.maxClearCount);
		} else {
	        switch(rt.server)
			{
			case 1: MessageUI.Active(938067, -1f); break;   // 이미 종료된 단계임업데이트가 있습니다. 게임을 재 시작 해 주세요.
			case 2: MessageUI.Active(938070, -1f); break;   // 보상을 받기 위한 조건을 충족 하지 못했습니다.
			case 3: MessageUI.Active(938068, -1f); break;   // 서버점검으로 임무 , 목표 , 이벤트가 종료되었습니다. \\n\\n자세한 사항은 [e50606]공개 했던 공지[-]를 확인해주세요.
			default: Debug.LogErrorFormat("OnRecv_A_STEP_MISSION_REWARD Error : {0}", rt.ToString()); break;
			}
		}
	}

	public void OnSend_R_STEP_MISSION_FINISH()
	{
        Net.GProtocol.OnSend_R_STEP_MISSION_FINISH();
	}

	void OnRecv_A_STEP_MISSION_FINISH(PacketRead reader)
	{
		// cardUID and missionID start at 0 and are filled by reference; finishInfo comes back
		// through out.
		int 					cardUID		= 0;
		int 					missionID	= 0;
		Net.SteppMissionFinishInfo finishInfo = null;
        Net.Result rt = Net.GProtocol.OnRecv_A_STEP_MISSION_FINISH(reader, ref cardUID, ref missionID, out finishInfo);
        if (rt.isOK) {
			PlayerBase pb = cardMgr.FindCard(cardUID);
			scene.OnFinish(pb, missionID);
			Log.LogStringUtility retVal = new Log.LogStringUtility();
			// Each equipped item id is logged with a count of 1.
			foreach (int itemID in finishInfo.equipItemIDs)
				retVal.Add("StepMission_Finish", itemID, 1L);
			Log.LogSystem.OnSend_StepMission_Complet_Log(finishInfo.player.playerID, finishInfo.player.playerEnchant, finishInfo.player.playerLevel, retVal.ToString("StepMission_Finish", Log.LogStringUtility.StringFormat.Hyphen));
		} else {
	        switch(rt.server)
			{
			case 1: MessageUI.Active(938068, -1f); break;   // 서버점검으로 임무 , 목표 , 이벤트가 종료되었습니다. \\n\\n자세한 사항은 [e50606]공개 했던 공지[-]를 확인해주세요.
			case 2: MessageUI.Active(938070, -1f); break;   // 보상을 받기 위한 조건을 충족 하지 못했습니다.
			case 3: MessageUI.Active(938071, -1f); break;   // \ub300\ud45c\ub85c \ube0c\ub81b \ucce0 \uc8fc\uc138\uc694
			case 4: MessageUI.Active(938072, -1f); break;   // cant_clear			// 지옥불 포획 이벤트 임무 중 클리어 하지 못한 임무가 있습니다.
			case 5: MessageUI.Active(938073, -1f); break;   // incorrect_fairy		// 완료 처리할 수 없는 정령 카드입니다.
			default: Debug.LogErrorFormat("OnRecv_A_STEP_MISSION_FINISH Error : {0}", rt.ToString()); break;
			}
		}
	}
	#endregion
}

public class StepMissionSceneUI : UIBase
{
	/// <summary>
	/// onMissionReward and onMissionFinish are also handed to the popup in OnClickMission; the
	/// other delegates fire through OnMissionInfo and OnStepMissionStart.
	/// </summary>
	public dgOnUIEventArg2	onMissionStart;
	public dgOnUIEvent		onMissionInfo;
	public dgOnUIEventArg1	onMissionReward;
	public dgOnUIEvent		onMissionFinish;

	///////////////////////////////
	[SerializeField] private StepMissionPopupUI uiMissionPopup;
	[SerializeField] private UICenterOnChild	m_Center;
	[SerializeField] private UIGrid				m_Grid;
	[SerializeField] private UIScrollView		m_Scroll;
	[SerializeField] private GameObjectPool		mPool;
	[SerializeField] private UILabel			label_EndDate;
	[SerializeField] private UISlider			slider_progress;
	[SerializeField] private UILabel			label_Title;
	[SerializeField] private UILabel			label_Value;

	[SerializeField] private GameObject			goEndDate;
	[SerializeField] private GameObject			eff_Run;

	[SerializeField] private ToolTip			toolTip;

	/// <summary>
	/// Mission items are kept across Apply calls and only appended when a mission has more rewards
	/// than existing items; entries are never removed.
	/// </summary>
	private List<GameObject>					m_MissionList = new List<GameObject>();
	private List<GameObject>					m_EnchantList = new List<GameObject>();
	private StepMissionPlayerListUI				uiPlayerSelect;
	private StepMissionCardRewardUI				uiPlayerReward;
	
	private StepMissionInfo stepMissionMgr
	{ get { return Singleton<AchievementManager>.Inst.stepMission; } }

	// 스크롤뷰의 최소 인덱스 값, maxvalue는 인덱스 사이즈 빼기 최소값 
	[SerializeField] private int		mMoveIndex = 0;	// 이동할 센터 카드 인덱스
	/// <summary>
	/// min and max bound the index that ScrollMission may center on; max is recomputed by every
	/// Apply.
	/// </summary>
	private int		min = 3;
	private int		max;

	// Slider Ctrl
	[SerializeField] private GameObject			sliderRoot;
	private GameObjectPool						goSliderItemPool;
	
	private StepMissionDate						cInfo;
	private StepMissionDefineDate				cDefine;
	private DateTime							startTime;
	private bool								bInit = false;
	private float								deltaTime = 0f;
	/// <summary>
	/// current, next and valueMax drive the bar animation: ApplyProgress sets them and Update moves
	/// current toward valueMax.
	/// </summary>
	private float								current = 0f;
	private float								next = 0f;
	private float								valueMax = 0f;

	public override void Init()
	{
		base.Init();
		uiMissionPopup.Init();
		uiMissionPopup.SetActive(false);
		slider_progress.value = 0f;
		goSliderItemPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Mission/StepMissionSliderItem")), 5, 1);
	}
	/// <summary>
	/// Closing the card reward popup returns false; returns true when the player list consumed the
	/// back action or the mission popup was closed; otherwise false.
	/// </summary>
	public override bool Shuts()
	{
		if (uiPlayerReward != null && uiPlayerReward.isActive) {
			uiPlayerReward.SetActive(false);
			return false;
		}
		if( uiPlayerSelect != null && uiPlayerSelect.OnBack() ) 
			return true;
		if (uiMissionPopup.isActive) {
			uiMissionPopup.SetActive(false);
			return true;
		}
		return false;
	}

	///////////////////////////////
	public void Apply(int stepMissionID)
	{
		// Enabled 기능은 동작안함
		if (null != m_Center)
		{
			// Centering stays disabled until ScrollMission needs it; both callbacks switch it off
			// again.
			m_Center.onCenter = OnCenter;
			m_Center.onFinished = OnCenterMoveEventFinish;
			m_Center.enabled = false;
		}
		
		startTime = DateTime.Now;
		cInfo = StepMissionTBL.GetData(stepMissionID);
		cDefine = StepMissionDefineTBL.GetData(stepMissionID);
		if (cInfo != null && cDefine != null)
		{
			toolTip.SetString(Manage.Utility.GetString(cDefine.descID));
			ApplyEndData();

			// Slider markers go back to the pool before the rebuild, so repeated Apply calls do
			// not stack markers.
			max = 0;
			goSliderItemPool.Remove(sliderRoot);
			m_EnchantList.Clear();
			
			for (int i = 0; i < cInfo.rewards.Count; ++i)
			{
				GameObject go = null;
				if (m_MissionList.Count <= i)
				{
					go = mPool.AddChild(m_Grid.gameObject);
					m_MissionList.Add(go);
				}
				else
					go = m_MissionList[i];
				
				if (go == null)
					continue;
				
				StepMissionItemUI cItem = go.GetComponent<StepMissionItemUI>();

				// Enchant rewards get a marker placed along the bar at their reward index.
				if (cInfo.rewards[i].isEnchantReward)
				{
					GameObject goSlider	= goSliderItemPool.AddChild(sliderRoot);
					
					if (null != goSlider)
					{
						// m_EnchantList is cleared above, so it holds only the markers of this Apply.
						m_EnchantList.Add(goSlider);
						StepMissionSliderUI cPlayer	= goSlider.GetComponent<StepMissionSliderUI>();
						cPlayer.SetActive();
						cPlayer.Apply(i, stepMissionMgr, cInfo.rewards[i]);
						cPlayer.onClickMission = OnClickPreview;
						
						SetPosition(i, goSlider.transform);
					}
				}

				// When finished, an extra marker showing the all-clear group without a label sits
				// at the finish step's position.
				if (stepMissionMgr.isFinish && cInfo.rewards[i].btMissionStep == stepMissionMgr.FinishIndex)
				{
					GameObject goSlider = goSliderItemPool.AddChild(sliderRoot);
					if (null != goSlider)
					{
						StepMissionSliderUI cPlayer = goSlider.GetComponent<StepMissionSliderUI>();
						cPlayer.SetActive();
						cPlayer.IsTimeOutClear(true);
						cPlayer.onClickMission = OnClickPreview;
						cPlayer.ActiveLabel(false);

						SetPosition(i, goSlider.transform);
					}
				}

				if (cItem == null)
					continue;
				
				cItem.Apply(i, cInfo.rewards[i]);
				cItem.onClickMission = OnClickMission;
				cItem.onMissionInfo = OnMissionInfo;
				
				// Counts only items that have a StepMissionItemUI.
				max++;
			}

			// Example: 10 counted items give max 7; 2 items give -1, clamped to 0.
			max = max - 3;
			if (max < 0)
				max = 0;

			// The first Apply repositions the grid and waits 0.5 s before InitShow; later calls
			// wait 0.6 s.
			float delay = 0.6f;
			if(!bInit) {
				delay = 0.5f;
				m_Grid.Reposition();
				bInit = true;
			}
			Invoke("InitShow", delay);
		}
	}

	// 남은 시간 적용
	private void ApplyEndData()
	{
		// While started and not expired, the label shows the remaining time and a 1-second
		// coroutine calls this again, so the loop runs until expiry; after that it closes the
		// popups and, if started, scrolls to the current step.
		UIUtil.SetActive(goEndDate, stepMissionMgr.isStarted);
		if (stepMissionMgr.endDate.isExpire == false && stepMissionMgr.isStarted)
		{
			UIUtil.SetLabel(label_EndDate, Manage.Utility.GetStringFormat(938059, Manage.Utility.ToExpireTimerStringStyle2(ref stepMissionMgr.endDate)));
			StartCoroutine(doUpdateTimer(1));
		}
		else
		{
			UIUtil.SetLabel(label_EndDate, 938060);

			if (uiPlayerSelect != null && uiPlayerSelect.isActive)
				uiPlayerSelect.SetActive(false);
			if (uiMissionPopup.isActive)
				uiMissionPopup.SetActive(false);
			if (stepMissionMgr.isStarted)
				OnScrollCurrent();
		}
	}

	/// <summary>
	/// Example with maxClearCount 5 and currentRecvIndex 2: current takes the old next, valueMax
	/// and next become 0.4, and the label shows 40. At 5 of 5, valueMax is 0.8 while the label
	/// shows 100.
	/// </summary>
	private void ApplyProgress()
	{
		float 		max = (float)stepMissionMgr.tblMission.maxClearCount;
		float		cur = (float)stepMissionMgr.currentRecvIndex;

		// old / new
		current		= next;
		valueMax	= (cur == max) ? (cur - 1) / max : cur / max;
		next		= cur / max;

		UIUtil.SetLabel(label_Title, 823032);// 임무또는 목표명
		UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(910141, (int)(next * 100)));

		deltaTime = 0f;
	}

	private void RefreshSliderUI(int idx)
	{
		// Only markers from the latest Apply are checked, because Apply clears this list before
		// rebuilding.
		if (m_EnchantList.Count <= 0)
			return;

		for (int i = 0; i < m_EnchantList.Count; i++)
		{
			StepMissionSliderUI cPlayer = m_EnchantList[i].GetComponent<StepMissionSliderUI>();
		
			if (cPlayer.showIdx == idx)
				cPlayer.Refresh();
		}
	}

	// Perprame로 격차를 증가 시키면서 애니처럼 contral 
	void Update()
	{
		// Example: current 0.2 and valueMax 0.6. Clamp holds the bar at 0.2 until elapsed time
		// passes 0.2 s, then follows the elapsed seconds and stops at 0.6.
		if (current >= valueMax)
			return;

		deltaTime += Time.deltaTime;
	 
		var val = Mathf.Clamp(deltaTime, current, valueMax);
		slider_progress.value = val;

		// old value save 
		current = val;
	}

	/////////////

	private IEnumerator doUpdateTimer(float fSecond)
	{
		yield return new WaitForSeconds(fSecond);
		ApplyEndData();
	}

	public override void Clear()
	{
		base.Clear();

		mPool = null;
	}
	///////////
	public void OnMissionInfo() { if (onMissionInfo != null) onMissionInfo(); }
	/////////////
	public void OnAdjust(bool isStart = false)
	{	
		// A start refreshes item 0 and the rewards of every item; otherwise only the shown item
		// and the one before it are refreshed.
		if (isStart)
			RefreshMission(0, isStart);
		else
		{
			RefreshMission(stepMissionMgr.currentShowIndex, false);
			RefreshMission(stepMissionMgr.currentShowIndex - 1, false);
		}
		OnScrollCurrent();
		ApplyProgress();
		ApplyEndData();

		// Markers store showIdx as index + 1, so this refreshes the marker of reward index
		// currentRecvIndex - 1.
		RefreshSliderUI(stepMissionMgr.currentRecvIndex);
	}

	public void OnFinal()
	{
		AppScene.Load(SceneType.MainMenuScene, true);
	}

	public void OnFinish(PlayerBase pb, int mID)
	{
		uiPlayerReward = MainUI.ActiveUI<StepMissionCardRewardUI>(UI.StepMissionCardRewardUI, new UIResc("Mission/StepMissionCardRewardUI"), false);
		if (uiPlayerReward != null)
		{
			uiPlayerReward.onFinish = OnFinal;
			uiPlayerReward.Apply(pb);
			uiPlayerReward.SetActive(true);
		}
	}

	void RefreshMission(int idx, bool isStart = false)
	{
		// Out-of-range indexes are ignored, so the -1 that OnAdjust may pass when currentShowIndex
		// is 0 does nothing.
		if (idx >= m_MissionList.Count || idx < 0)
			return;

		var miss = m_MissionList[idx].GetComponent<StepMissionItemUI>();
		if (miss != null)
		{
			miss.ApplyMission();
			if(isStart) {
				for (int i = 0; i < m_MissionList.Count; i++){
					var missItem = m_MissionList[i].GetComponent<StepMissionItemUI>();
					if(missItem != null)
						missItem.ApplyReward();
				}
			}
		}
	}

	void InitShow()
	{
		OnScrollCurrent();
		ApplyProgress();
	}

	void ScrollMission(int idx)
	{
		// Clamps idx into min..max. Example with max 7: idx 1 gives 3, 9 gives 7, 5 gives 5. Up to
		// min, the scroll resets and the popup opens for the original idx without centering.
		var nextIdx = idx < min ? min : max < idx ? max : idx;
		if (nextIdx <= min)
		{
			m_Scroll.ResetPosition();
			OnClickMission(idx);
			return;
		}

		if(stepMissionMgr.isFinish) {
			// When finished, scrolling is turned off before centering; OnClickMission turns it
			// back on.
			m_Scroll.enabled = false;
			if(nextIdx <= min) {
				m_Scroll.ResetPosition();
				OnClickMission(idx);
				return;
			}
		}

		// Centering runs; OnCenterMoveEventFinish then opens the popup for currentRecvIndex.
		m_Center.enabled = true;
		m_Center.CenterOn(m_MissionList[nextIdx].transform);
	}

	void OnCenter(GameObject go)
	{
		m_Center.enabled = false; // 그리드에 센터이동시 이전이동이펙트가 보임
	}

	void OnCenterMoveEventFinish()
	{
		m_Center.enabled = false;
		OnClickMission(stepMissionMgr.currentRecvIndex);
	}

	public void OnScrollCurrent()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		ScrollMission(stepMissionMgr.currentRecvIndex);
	}

	/// <summary>
	/// The popup callbacks are rebound on every call, so the latest delegates on this UI always
	/// apply.
	/// </summary>
	public void OnClickMission(int id)
	{
		uiMissionPopup.Apply(cInfo, id);
		uiMissionPopup.onClickSelectPlayer	= OnClickSelectPlayer;
		uiMissionPopup.onClickReward		= onMissionReward;
		uiMissionPopup.onClickFinish		= onMissionFinish;
		m_Scroll.enabled = true; // 키울타이밍에 스크롤이동막음
	}

	public void OnClickPreview(int id)
	{
		uiMissionPopup.ApplyPreview(cInfo, id);
	}

	public void OnStepMissionStart(int step)
	{
		if (onMissionStart != null)
			onMissionStart(cDefine.nStepMissionID, step);
	}

	public void OnStepMissionFinish()
	{
		if (onMissionFinish != null)
			onMissionFinish();
	}

	public void OnClickSelectPlayer()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		uiPlayerSelect = MainUI.ActiveUI<StepMissionPlayerListUI>(UI.StepMissionPlayerListUI, new UIResc("Mission/StepMissionPlayerListBoxUI"), false);
		if (uiPlayerSelect != null)
		{
			// On confirm, the list calls OnStepMissionStart with the chosen step, which adds the
			// mission id before raising onMissionStart.
			uiPlayerSelect.Apply(cDefine.nStepMissionID, cDefine.btStartEnchant, cDefine.btStartLevel, cDefine.btRecharter);
			uiPlayerSelect.onSelectOK = OnStepMissionStart;
			uiPlayerSelect.SetActive(true);
		}
	}

	private void SetPosition(int val, Transform tranform)
	{
		// Example: a 600-wide background, 10 rewards and index 4 give an offset of 240; y is taken
		// from this UI's own position.
		float		gauge		= (slider_progress.backgroundWidget.width / (float)cInfo.rewards.Count) * val;
		tranform.localPosition	= new Vector3(slider_progress.gameObject.transform.localPosition.x + gauge, base.transform.localPosition.y);
	}
}

public class StepMissionSliderUI : UIBase
{
	[SerializeField] private GameObject go_EnchantGroup;
	[SerializeField] private GameObject go_ComplteGroup;
	[SerializeField] private GameObject go_RewardGroup;
	[SerializeField] private GameObject go_AllClearGroup;
	
	[SerializeField] private PlayerBaseUI enchant;
	[SerializeField] private UILabel label_Step;
	
	public Action<int>	onClickMission;

	private StepMissionInfo stepInfo;
	private StepMissionDate.StepReward reward;

	public int showIdx;
	public int recvIdx;

	/// <summary>
	/// Hides all four groups; Apply then Refresh turns back on the ones that match the state.
	/// </summary>
	public void SetActive()
	{
		UIUtil.SetActive(go_EnchantGroup, false);
		UIUtil.SetActive(go_ComplteGroup, false);
		UIUtil.SetActive(go_RewardGroup, false);
		UIUtil.SetActive(go_AllClearGroup, false);
	}

	public void Refresh()
	{
		SetCompleteGroup();
		SetRewardGroup();
		SetStepLabel();

		SetEnchantGroup();
		AllClearGroup();

	}

	public void Apply(int idx, StepMissionInfo stepMissionInfo, StepMissionDate.StepReward cInfo)
	{
		// showIdx is one-based and recvIdx zero-based: reward index 0 gives showIdx 1 and recvIdx
		// 0.
		showIdx			= idx + 1;
		recvIdx			= idx;
		
		stepInfo		= stepMissionInfo;
		reward			= cInfo;

		Refresh();
	}

	///
	private void SetEnchantGroup()
	{
		// Steps ahead of the current receive index always show their enchant; the current step
		// shows it only while its sum clear count is above the achieved count and the mission is
		// not finished.
		if (stepInfo.currentRecvIndex == recvIdx) {
			if (reward.nSumClearCount > stepInfo.currentAchievementCount && stepInfo.isFinish == false)
			{
				UIUtil.SetActive(go_EnchantGroup, true);
				enchant.SetPlayerEnchantEx(reward.btEnchant, 0);
				return;
			}
		}
		else if (stepInfo.currentRecvIndex < recvIdx) {
			UIUtil.SetActive(go_EnchantGroup, true);
			enchant.SetPlayerEnchantEx(reward.btEnchant, 0);
			return;
		}
		UIUtil.SetActive(go_EnchantGroup, false);
	}

	private void SetStepLabel()
	{
		// Steps before the current receive index read COMPLETE; the others show their one-based
		// step number.
		if (stepInfo.currentRecvIndex > recvIdx)
		{
			UIUtil.SetLabel(label_Step, 953005); // COMPLETE
			UIUtil.SetColor(label_Step, ContentsColorTBL.GetColor(14));
		}
		else
		{
			UIUtil.SetLabel(label_Step, Manage.Utility.GetStringFormat(936333, showIdx));
			UIUtil.SetColor(label_Step, ContentsColorTBL.GetColor(10));
		}
	}

	private void SetCompleteGroup()
	{
		UIUtil.SetActive(go_ComplteGroup, stepInfo.currentRecvIndex > recvIdx ? true : false);
	}

	private void SetRewardGroup()
	{
		// Shown for the displayed step once its sum clear count is reached and it is not yet
		// received, provided the step is within maxClearCount.
		if (stepInfo.currentShowIndex == showIdx && reward.nSumClearCount <= stepInfo.currentAchievementCount && stepInfo.currentRecvIndex <= recvIdx)
		{
			UIUtil.SetActive(go_RewardGroup, (reward.btMissionStep <= stepInfo.tblMission.maxClearCount) ? true : false);
			return;
		}
		UIUtil.SetActive(go_RewardGroup, false);
	}

	private void AllClearGroup()
	{	
		// Only the last step shows all-clear, and only when finished with the achievement count
		// equal to maxClearValue.
		UIUtil.SetActive(go_AllClearGroup, stepInfo.isFinish &&
			showIdx == stepInfo.tblMission.maxClearCount &&
			stepInfo.currentAchievementCount == stepInfo.tblMission.maxClearValue ? true : false);
	}

	public void ActiveLabel(bool isActive)
	{
		UIUtil.SetActive(label_Step, isActive);
	}
	///////////////////
	public void OnClickMission()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		// Passes the zero-based recvIdx, which the screen wires to OnClickPreview.
		if (onClickMission != null)
			onClickMission(recvIdx);
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
	}

	/// <summary>
	/// Used for the finish-step marker, which shows only the all-clear group.
	/// </summary>
	public void IsTimeOutClear(bool isTimeOut)
	{
		UIUtil.SetActive(go_AllClearGroup, isTimeOut);
	}
}
