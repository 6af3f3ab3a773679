/*
 * Runs the bottom bar through the static main property. Active sets the left-button icon, title,
 * left-button callback, panel depth and probability button, and InActive hides the bar. Every
 * frame, Update pulls the next broadcast, mission notice and club notice from their managers
 * whenever the matching flag shows nothing playing. The Set methods raise a flag and start a
 * tween, and the finish callbacks lower it, so each channel shows one message at a time. Mission
 * and club text share the MissionNotice object. The friend button answers friendly-match
 * invitations, checking recharter needs and the current scene before it sends a join request.
 */
using UnityEngine;
using Manage;

/// <summary>
/// MainBottomUI
/// </summary>
public class MainBottomUI : UIBase
{
	/// <summary>
	/// List has value 2; Active leaves the left-button icon unchanged for it, and the tutorial
	/// marker shows only for Main.
	/// </summary>
	public enum Type
	{
		Default	= 0,
		Main	= 1,
		List,
	}

	#region Singleton Implement
	/// <summary>
	/// Active reads this without a null check, so it must be assigned before Active is called.
	/// </summary>
	public static MainBottomUI	main { get; set; }
	#endregion
	
	#region Inspector variables
	public UILabel				label_Title						= null;
	public UILabel				label_Broadcast					= null;
	public UILabel				label_MissionNotice				= null;
	public UILabel				label_mission					= null;
	public UILabel				label_friend					= null;
	public UISprite				sprite_Tutorial					= null;
	public GameObject			MissionNotice					= null;
	public UIButtonEx			btn_Left						= null;
	public UIButtonEx			btn_Friend						= null;
	public UIButtonEx			btn_Right						= null;

	[SerializeField] GameObject	go_RewardGroup					= null;

	public GameObject			group_Probability				= null;
	public UIButton				button_Probability				= null;
	public UILabel				label_Probability				= null;

	#endregion Inspector variables
	
	/// <summary>
	/// Each flag stays true while its message is on screen, which stops Update from pulling the
	/// next one.
	/// </summary>
	bool	m_bPlayBroadCast;
	bool	m_bPlayMissionNotice;
	bool	m_bPlayClubNotice;

	/// <summary>
	/// -1 means no default depth has been captured yet.
	/// </summary>
	int		defalutDepth = -1;

	void Start()
	{
		defalutDepth = GetComponent<UIPanel>().depth;
		UIUtil.SetLabel(label_mission, 936010);
		UIUtil.SetActive(MissionNotice, false);
		UIUtil.SetActive(go_RewardGroup, false);
	}

	/// <summary>
	/// Load this instance.
	/// </summary>
	public static void Active(Type type = Type.Default, string title = "", System.Action leftBtnAction = null, int depth = -1, bool bProbability = false)
	{
		switch (type)
		{
		case Type.Default:
			main.btn_Left.ChangeSprite("ICON_002");
			break;

		case Type.Main:
			main.btn_Left.ChangeSprite("MAIN_ICON_006");
			break;
		}

		main.label_Title.text = title;
		main.SetActive(true);
		main.LeftBtnAction = leftBtnAction;
		main.type = type;

		// Passing -1 restores the depth captured in Start; if Active runs before Start, the depth
		// is left as it is.
		if (depth != -1) {
			main.GetComponent<UIPanel>().depth = depth;
		} 
		else if (main.defalutDepth != -1) {
			main.GetComponent<UIPanel>().depth = main.defalutDepth;
		}

		main.SetActive_ProbabilityButton(bProbability);
	}
	
	public System.Action LeftBtnAction { get; private set; }
	public Type type { get; private set; }
	
	/// <summary>
	/// Unload this instance.
	/// </summary>
	public static void InActive()
	{
		if (null != main)
		{
			main.SetActive(false);
		}
	}

	public static void OnActiveFriendButton(bool bActive = true)
	{
		if (null != main)
		{
			main.SetActive_VsFriendButton(bActive);
		}
	}

	void Update()
	{
		if (m_bPlayBroadCast == false)
		{
			//존재하지 않을경우 다음메세지 출력한다.
			string broadCastMessage = null;
			if ((broadCastMessage = BroadCastManager.Inst.GetBroadCast()) != null)
			{
				SetBroadCast(broadCastMessage);
			}
		}

		if (m_bPlayMissionNotice == false)
		{
			// Mission notices go to the reward group's MissionNoticeUI, not to the scrolling
			// label.
			MissionNoticeData missionNoticeData = MissionNoticeManager.Inst.Get2();
			if(missionNoticeData != null)
			{
				SetMissionNotice(missionNoticeData);
			}
		}

		if(m_bPlayClubNotice == false)
		{
			string msg = null;
			if ((msg = ClubNoticeManager.Inst.Get()) != null)
			{
				SetClubNotice(msg);
			}
		}
		
		if (type == Type.Main) {
			// On the Main bar, the tutorial marker stays visible until the tutorial is complete.
			UIUtil.SetActive(sprite_Tutorial, !TutorialManager.Inst.IsComplete());
		} else {
			UIUtil.SetActive(sprite_Tutorial, false);
		}
	}
	
	private void SetClubNotice(string text)
	{
		// The header label reads 970001 for club notices, while mission notices use 936010.
		UIUtil.SetLabel(label_mission, 970001);

		// Empty text clears the label without raising the flag, so Update can pull another club
		// notice next frame.
		if(string.IsNullOrEmpty(text))
		{
			UIUtil.SetLabel(label_MissionNotice, string.Empty);
			return;
		}

		// The position tween restarts from its start each time; the flag stays raised until
		// OnFinishClubNotice runs.
		MissionNotice.gameObject.SetActive(true);
		UIUtil.SetLabel(label_MissionNotice, text);
		m_bPlayClubNotice = true;
		MissionNotice.GetComponent<TweenPosition>().enabled = true;
		MissionNotice.GetComponent<TweenPosition>().ResetToBeginning();
	}
	
	/// <summary>
	/// Shares the MissionNotice object with club notices, but raises the mission flag, which
	/// OnMissionNoticeFinish lowers.
	/// </summary>
	private void SetNotice(string text)
	{
		UIUtil.SetLabel(label_mission, 936010);
		
		if(string.IsNullOrEmpty(text))
		{
			UIUtil.SetLabel(label_MissionNotice, string.Empty);
			return;
		}

		MissionNotice.gameObject.SetActive(true);
		UIUtil.SetLabel(label_MissionNotice, Utility.GetStringFormat(936034, text));
		m_bPlayMissionNotice = true;	/// 미션 진행 중 
		MissionNotice.GetComponent<TweenPosition>().enabled = true;
		MissionNotice.GetComponent<TweenPosition>().ResetToBeginning();
	}

	private void SetMissionNotice(MissionNoticeData data)
	{
		// The flag is raised before Apply, and the callback passed to Apply lowers it again.
		m_bPlayMissionNotice = true;	/// 미션 진행 중 
		MissionNoticeUI mn = go_RewardGroup.GetComponent<MissionNoticeUI>();
		mn.Apply(data, OnMissionNoticeFinish);
	}

	private void SetBroadCast(string text)
	{
		// An empty broadcast clears the label and leaves the flag down.
		if(string.IsNullOrEmpty(text))
		{
			UIUtil.SetLabel(label_Broadcast, string.Empty);
			return;
		}

		UIUtil.SetLabel(label_Broadcast, text);
		m_bPlayBroadCast = true;

		// The alpha tween restarts for each message; OnFinishBroadCast lowers the flag and clears
		// the text.
		label_Broadcast.GetComponent<TweenAlpha>().enabled = true;
		label_Broadcast.GetComponent<TweenAlpha>().ResetToBeginning();
	}
	private void SetActive_ProbabilityButton(bool bActive)
	{
		UIUtil.SetLabel(label_Probability, 991081);
		UIUtil.SetActive(button_Probability, bActive);
	}

	void SetActive_VsFriendButton(bool bActive)
	{
		UIUtil.SetLabel(label_friend, 912239);
		UIUtil.SetActive(btn_Friend, bActive);
		// The friend button and the probability group take turns: showing one hides the other.
		UIUtil.SetActive(group_Probability, !bActive);
	}
	
	public void OnFinishBroadCast()
	{
		m_bPlayBroadCast = false;
		UIUtil.SetLabel(label_Broadcast, string.Empty);
	}

	private void OnMissionNoticeFinish()
	{
		m_bPlayMissionNotice = false;
	}

	public void OnFinishClubNotice()
	{
		m_bPlayClubNotice = false;
		MissionNotice.gameObject.SetActive(false);
	}

	public void OnLeftClick()
	{
		// With no callback supplied to Active, the left button falls back to the app's back
		// handling.
		if (null != LeftBtnAction) {
			LeftBtnAction();
		} else {
			AppMaster.OnBack();
		}
	}

	/// <summary>
	/// Raises the click right button event.
	/// </summary>
	public void OnRightClick()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		GuideViewUI.Open();
	}

	/// <summary>
	/// Raises the click friend event.
	/// </summary>
	public void OnClick_Friend()
	{
		// Uses the pending invitation's user name and team number, and expects Open to return a
		// box.
		FriendMatchAcceptBoxUI ui = FriendMatchAcceptBoxUI.Open(Singleton<VersusManager>.Inst.vsInvitation.userName, Singleton<VersusManager>.Inst.vsInvitation.TeamNo);
		ui.onConfirm = OnFriendInvite;   
	}

	public void OnFriendInvite(bool bInvite)
	{
		if (bInvite)
		{
			// If the recharter check returns true, accepting ends there. Invalid rosters show
			// message 912032; otherwise the recharter box opens. No join request is sent, and the
			// friend button stays visible.
			int invalidRosterCount = 0;
			System.Collections.Generic.List<PlayerBase> playerList = null;
			if (Utility.GetRecharterAllLineupPlayerList(5, out playerList, out invalidRosterCount))
			{
				if (0 < invalidRosterCount)
				{
					MessageUI.Active(912032, 3.0f);
					return;
				}

				PlayerRecharterBoxUI ui = PlayerRecharterBoxUI.Open(playerList);
				if (null != ui)
				{
					ui.onRecharterOK = DataGlobalProtocol.OnSend_R_TEAMCARD_RECHARTER;
				}
				return;
			}

			// In the versus scene, accepting is refused while results are showing; otherwise the
			// main menu loads and the join request is still sent.
			if(SceneType.VersusScene == AppScene.sceneType)
			{
				VersusScene vsScene = AppScene.scene as VersusScene;
				if(vsScene == null) return;

				if(vsScene.versusMgr.status == Versus.eStatus.FriendlyResult ||
				  vsScene.versusMgr.status == Versus.eStatus.MatchResult)
				{
					MessageUI.Active(911029, 3.0f);	// 대전 진행중엔 대전 초대가 불가능 합니다
					return;
				}

				AppScene.Load(SceneType.MainMenuScene);
			}
			else if (AppScene.sceneType == SceneType.SeasonScene)
			{
				SeasonScene scene = AppScene.scene as SeasonScene;
				if (scene == null) return;

				// The season scene only refuses at the match result and does not change scene.
				if (scene.seasonMgr.status == SeasonStatus.MatchResult)
				{
					MessageUI.Active(911029, 3.0f);	// 대전 진행중엔 대전 초대가 불가능 합니다
					return;
				}
			}
			
			// The join request carries the friendly roster.
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_JOIN(Singleton<VersusManager>.Inst.vsFriendly.playRoster);
		}
		else
		{
			Singleton<DataGlobalProtocol>.Inst.OnSend_N_EXERCISE_INVITE_DENY();
		}
		// Reached after a decline or a sent join request, not after the early returns above.
		UIUtil.SetActive(btn_Friend, false);
		UIUtil.SetActive(group_Probability, true);
	}

	/// <summary>
	/// Raises the click ProbabilityInfo event.
	/// </summary>
	public void OnClick_Probability()
	{
		// Opens a web view at the string stored under 991080.
		Singleton<ServiceModule>.Inst.WebView(Utility.GetString(991080));
	}
}
