/*
 * In-match emoticon panel. Init fills the picker items from the emoticon table, wires each item's
 * click to OnSendEmoticon, and registers OnShowEmoticon with the game interface. Sending closes
 * the picker, hides the open button, starts a timer and passes the ID and the attack-side flag to
 * the game interface; OnSendEmoticonFinish allows sending again. Received emoticons appear on the
 * offence or defence view, which deactivates after a delay scaled by Time.timeScale. isOn, stored
 * in Versus.Utility.emoticonShow, gates both sending and showing, and SetActive(StateType) hides
 * the panel in pre-play and information states.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameEmoticonUI : UIBase, Match.IGameStateUI
{
	//==============================================================================================
	// CONST
	//----------------------------------------------------------------------------------------------

	//==============================================================================================
	// MEMBERS
	//----------------------------------------------------------------------------------------------
	[SerializeField]
	UISprite				sprite_UnUsed;

	[SerializeField]
	UISprite				sprite_Icon;

	[SerializeField]
	GameObject				group_Open;

	[SerializeField]
	GameObject				group_Emoticons;

	[SerializeField]
	UIGrid					grid_Object;

	[SerializeField]
	GameEmoticon			emoticon_offence;

	[SerializeField]
	GameEmoticon			emoticon_defence;

	[SerializeField]
	Unit.StringUIs			unit_Strings;

	[SerializeField]
	List<GameEmoticonItem>	lstItems;

	[SerializeField]
	UISprite				sprite_IconItem;

	[SerializeField]
	UISprite				sprite_IconItem_Unused;

	[SerializeField]
	UISprite				sprite_IconItem_Used;

	[SerializeField]
	ActionTimer				timer;

	//==============================================================================================
	// PROPERTIES
	//----------------------------------------------------------------------------------------------
	Match.GameManager		gameMgr			{	get { return Match.Instance.gameMgr; }	}
	/// <summary>
	/// Whether emoticons are enabled. Init loads it from Versus.Utility.emoticonShow, and
	/// OnEmoticonOnOff writes it back there.
	/// </summary>
	bool					isOn			{	get; set;	}
	/// <summary>
	/// False from a send until OnSendEmoticonFinish. SetActive(StateType) uses it to decide whether
	/// the open button reappears.
	/// </summary>
	bool					isEnableSend		{	get; set;	}
	/// <summary>
	/// True while the emoticon view for the local player's side is active: the offence view when
	/// the attacking team is mine, the defence view otherwise. It returns false when that view is
	/// unassigned.
	/// </summary>
	bool					isShowing
	{
		get
		{
			if(gameMgr.attackTeam.isMyTeam == true)
			{
				if(emoticon_offence != null)
					return emoticon_offence.gameObject.activeSelf;
			}
			else
			{
				if(emoticon_defence != null)
					return emoticon_defence.gameObject.activeSelf;
			}

			return false;
		}
	}

	//==============================================================================================
	// METHOD (UI)
	//----------------------------------------------------------------------------------------------
	public override void Init()
	{
		base.Init();

		isEnableSend = true;

		isOn = Versus.Utility.emoticonShow;

        // Table entries map to items by index, and entries past the end of lstItems are skipped.
        // For example, with 8 items and 5 entries, items 0 to 4 are filled and the loop below
        // hides items 5 to 7.
        List<EmoticonData> emoticonDatas = VersusEmoticonTBL.GetDataList();
        if (emoticonDatas != null)
        {
            int nCount = 0;
            for (int i = 0; i < emoticonDatas.Count; i++)
            {
                if (lstItems.Count <= i)
                    continue;
                
                var item = lstItems[i];
                if (null != item)
                {
					item.Apply(emoticonDatas[i]);
                    item.SetOnOff(isOn);
					item.onClickItem = OnSendEmoticon;
                    nCount++;
                }
            }

            // Hides the items that received no entry, starting at the count filled above.
            for (int i = nCount; i < lstItems.Count; i++)
            {
                var item = lstItems[i];
                if (null != item)
                    UIUtil.SetActive(item.gameObject, false);
            }

            // Re-lays out the grid after items have been shown or hidden.
            grid_Object.Reposition();
        }


        // Runs after isOn is loaded, because it derives the unused marker and the icon tint from
        // it.
        Reset();

		// 이모티콘 출력 Action 연결
		gameMgr.gameInterface.AddDelegate("OnShowEmoticon", OnShowEmoticon);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override void SetActive( bool value )
	{
		// Skips calls that would not change the state, so the per-state updates don't re-run the
		// base activation each time.
		if(isActive == value)
			return;

		base.SetActive(value);
	}

	/// <summary>
	/// Hides both emoticon views and the picker, and syncs the unused marker and the icon tint with
	/// isOn.
	/// </summary>
	public void Reset()
	{
		if(emoticon_offence != null)
			UIUtil.SetActive(emoticon_offence, false);

		if(emoticon_defence != null)
			UIUtil.SetActive(emoticon_defence, false);

		if(sprite_UnUsed != null)
			UIUtil.SetActive(sprite_UnUsed, !isOn);

		if(isOn == true)
			UIUtil.SetColor(sprite_Icon, CustomColor.Color_07);
		else
			UIUtil.SetColor(sprite_Icon, CustomColor.Color_04);

		UIUtil.SetActive(group_Emoticons, false);
	}

	//==============================================================================================
	// METHOD (Event)
	//----------------------------------------------------------------------------------------------

	/// <summary>
	/// 온/오프.
	/// </summary>
	public void OnEmoticonOnOff()
	{
		// Flips and persists the setting in one step. The picker is then closed and every item is
		// retinted so all parts agree with the new value.
		Versus.Utility.emoticonShow = isOn = !isOn;

		UIUtil.SetActive(sprite_UnUsed, !isOn);

		if(isOn == true)
			UIUtil.SetColor(sprite_Icon, CustomColor.Color_07);
		else
			UIUtil.SetColor(sprite_Icon, CustomColor.Color_04);

		UIUtil.SetActive(group_Emoticons, false);

		for(int i=0 ; i<lstItems.Count ; i++)
			lstItems[i].SetOnOff(isOn);
    }

    /// <summary>
    /// Closes only the picker and leaves the open button as it is.
    /// </summary>
    public void OnClose()
    {
		if(group_Emoticons != null)
			UIUtil.SetActive(group_Emoticons, false);
    }

	/// <summary>
	/// 열기/닫기.
	/// </summary>
	public void OnOpen()
	{
		// 내가 보내고 있으면 열지마.
		if(isShowing == true)
			return;

		// Acts as a toggle: a closed picker opens, and an open one closes.
		if(group_Emoticons != null)
		{
			if(group_Emoticons.activeSelf == false)
			{
				UIUtil.SetActive(group_Emoticons, true);

				// On opening, the item icon uses the reverse of the main icon's colors: Color_04
				// when enabled and Color_07 when disabled. The used and unused sprites are set to
				// the opposite of each other.
				if(isOn == true)
					UIUtil.SetColor(sprite_IconItem, CustomColor.Color_04);
				else
					UIUtil.SetColor(sprite_IconItem, CustomColor.Color_07);

				UIUtil.SetActive(sprite_IconItem_Used, !isOn);
				UIUtil.SetActive(sprite_IconItem_Unused, isOn);
			}
			else
				UIUtil.SetActive(group_Emoticons, false);
		}
	}

	/// <summary>
	/// 이모티콘 보내기.
	/// </summary>
	/// <param name="emoticonID"></param>
	public void OnSendEmoticon( int emoticonID )
	{
		// 내가 보내고 있거나, 이모티콘 사용 off상태시 보내지마라
		if(isShowing == true || isOn == false)
			return;

		// The picker closes before the send, so it can't be clicked again while the send is
		// pending.
		UIUtil.SetActive(group_Emoticons, false);

		isEnableSend = false;

		// Duration is 2.5 times Time.timeScale, for example 5 at a time scale of 2.
		timer.actionTime = 2.5f * Time.timeScale;
		timer.TimerStart();

		// The open button stays hidden until OnSendEmoticonFinish.
		UIUtil.SetActive(group_Open, false);

		// 보내다.
		gameMgr.gameInterface.OnSendEmoticon(emoticonID, gameMgr.attackTeam.isMyTeam);
	}

	public void OnSendEmoticonFinish()
	{
		// Even after the send finishes, the open button returns only when
		// GameUISetting.isSimulLineup is false.
		isEnableSend = true;

		if(GameUISetting.isSimulLineup == false)
			UIUtil.SetActive(group_Open, true);
	}

	/// <summary>
	/// 이모티콘 출력
	/// </summary>
	/// <param name="ID"></param>
	/// <param name="bOffence"></param>
	public void OnShowEmoticon( int ID, bool bOffence )
	{
		// Turning emoticons off suppresses incoming display as well as sending. IDs not found in
		// the table are dropped without a message.
		if(isOn == false)
			return;

		EmoticonData data = VersusEmoticonTBL.GetData(ID);
		if(data == null)
			return;

		// 출력..
		float actionTime = 2f * Time.timeScale;

		// bOffence chooses the view. The view is applied and then scheduled to deactivate after 2
		// times Time.timeScale, for example 1.5 at a time scale of 0.75.
		if(bOffence == true)
		{
			if(emoticon_offence != null)
			{
				emoticon_offence.Apply(data);
				InactiveTimer.SetTime(emoticon_offence.gameObject, actionTime);
			}
		}
		else
		{
			if(emoticon_defence != null)
			{
				emoticon_defence.Apply(data);
				InactiveTimer.SetTime(emoticon_defence.gameObject, actionTime);
			}
		}
	}


	/// <summary>
	/// 이모티콘 출력 콜백
	/// </summary>
	/// <param name="args">0:ID, 1:bOffence</param>
	public void OnShowEmoticon( object[] args )
	{
		// Target of the "OnShowEmoticon" delegate. It expects exactly two arguments, an int ID and
		// a bool offence flag; the unboxing casts throw if the types differ.
		if(args == null || args.Length != 2)
		{
			Debug.LogErrorFormat("[ GAME EMOTICON ] NOT Parameter !! ");
			return;
		}

		int		ID		= (int)args[0];
		bool	bOffence= (bool)args[1];

		OnShowEmoticon(ID, bOffence);
	}

	//==============================================================================================
	// METHOD (Local)
	//----------------------------------------------------------------------------------------------
	/// <summary>
	/// 다국어 적용하기
	/// </summary>
	void ApplyString()
	{
		// Sets the first label of unit_Strings from a string-table ID.
		Unit.StringUIs.SetLabel(unit_Strings, 0, 910338);
	}

	//==============================================================================================
	// 
	//----------------------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	public void OnEnter(Match.StateType state)
	{
		// Visibility follows the match state; see SetActive(StateType).
		SetActive(state);
	}

	//--------------------------------------------------------------------------------
	public void OnUpdate(Match.StateType state)
	{
	}

	//--------------------------------------------------------------------------------
	public void OnExit(Match.StateType state)
	{
	}

	//--------------------------------------------------------------------------------
	// State update callback
	//--------------------------------------------------------------------------------
    public void SetActive(Match.StateType state)
    {
		// Visible by default. Only the listed pre-play and information states hide the panel.
		bool	bActive	= true;

        switch (state)
        {
            case Match.StateType.None:
            case Match.StateType.StartWait:
            case Match.StateType.Wait:
            case Match.StateType.MatchInfo:
            case Match.StateType.AttackLineupInfo:
            case Match.StateType.DefenseLineupInfo:
            case Match.StateType.BatterAdmission:
            case Match.StateType.PlayerStatusView:
                bActive = false;
                break;
        }

		SetActive(bActive);

		// When visible, spectators and simultaneous-lineup mode get neither the picker nor the
		// open button. Otherwise the open button shows only when no send is pending.
		if(bActive == true)
		{
			// 관전중..
			if(gameMgr.isWatch == true || GameUISetting.isSimulLineup == true)
			{
				UIUtil.SetActive(group_Emoticons, false);
				UIUtil.SetActive(group_Open, false);
			}
			else
			{
				UIUtil.SetActive(group_Open, isEnableSend);
			}		
		}
    }
}
