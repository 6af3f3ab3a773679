/*
 * Shows one message at a time through the static main instance. Active sets the text, the hide
 * time, the input block and the border style. The message hides either when its hide timer
 * expires, which Update checks each frame, or when the player clicks after a short skip delay.
 * Both paths go through Inactive, which hides the window and runs the stored callback at most
 * once. Break hides the window without going through Inactive, so the callback is not called.
 */
using UnityEngine;
using System;
using Manage;

//*-----------------------------------------------------------------------------
/// <summary>
/// File : MessageUI.cs
/// Desc : BTS 메시지 Manager
/// </summary>
//*-----------------------------------------------------------------------------
public class MessageUI : UIBase
{
    [SerializeField]
	UILabel label_Message = null;
    [SerializeField]
	UISprite sprite_Block = null;
	[SerializeField]
	UISprite sprite_Border_Normal;
	[SerializeField]
	UISprite sprite_Border_Alert;

    Action onEvent = null;
	bool isSkip = true;
	// 자동으로 닫히는 Timer
	ExpireTimer hideTimer = new ExpireTimer();
	// 닫기 스킵 가능 시간
	ExpireTimer skipTimer = new ExpireTimer();

	public override void Init()
	{
		base.Init();

		// Each missing serialized reference falls back to a child found by name.
		// sprite_Border_Alert has no such fallback and stays null if it is not assigned.
		if(null == label_Message)
		{
			label_Message = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Message");
		}
		if (null == sprite_Block)
		{
			sprite_Block = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Block");
		}
		
		if(null == sprite_Border_Normal)
		{
			sprite_Border_Normal = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Border");
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		return true;
	}

	// 셀프로 Update에서 몇초뒤에 창을 끄는 방식을 사용한다.
	public void Update()
	{
		// Polling stops while the window is hidden, so a message closed by Break or by a click
		// does not fire again when its old hide timer runs out.
		if( !isActive )
			return;

		if( ! hideTimer.isExpire )
			return;

		Inactive();
	}

	//*-------------------------------------------------------------------------
	//*-------------------------------------------------------------------------
	public void SetMessage(string message)
	{
		if(null!=label_Message)
		{
			label_Message.text = message;
		}
	}

    //*-------------------------------------------------------------------------
    //*-------------------------------------------------------------------------
    public void SetActiveTime(float seconds, Action onEvent = null, bool isSkip=true)
    {
		this.isSkip = isSkip;
        this.onEvent = onEvent;
		// The skip timer starts at half a second for every message, so a click in the first 0.5
		// seconds is ignored even when isSkip is true.
		skipTimer.Active( 0.5f );
		hideTimer.Active( seconds );
    }

	//*-------------------------------------------------------------------------
	//*-------------------------------------------------------------------------
	public void SetActiveBlock(bool value)
	{
		if (null != sprite_Block)
		{
			sprite_Block.gameObject.SetActive(value);
		}
	}

	//*-------------------------------------------------------------------------
	//*-------------------------------------------------------------------------
	public void SetBackground(bool alert)
	{
		// alert is forced false when there is no alert border. With alert true and no alert
		// sprite, the normal border is shown instead.
		alert &= (null != sprite_Border_Alert) ? true : false;
		if (null != sprite_Border_Alert)
		{
			sprite_Border_Alert.gameObject.SetActive(alert);
		}
		if (null != sprite_Border_Normal)
		{
			sprite_Border_Normal.gameObject.SetActive(!alert);
		}
	}

	// 눌렀을때 닫히는 기능
	public void OnClickClose()
	{
		// With isSkip false, clicks never close the message; only the hide timer does.
		if( ! isSkip )
			return;

		// 잠시동안의 정지시간 체크
		if( ! skipTimer.isExpire )
			return;

		Inactive();
	}

	// 창을 끄고 콜백을 호출한다.
	void Inactive()
	{
		// 창을 끄고
		SetActive( false );

		// 리스너 호출
		if (null != onEvent)
		{
			// The field is cleared before the call, so a listener that calls Active with a new
			// callback keeps that new one, and each listener runs at most once.
			Action temp = onEvent;
			onEvent = null;

			temp();
			
			temp = null;
		}
	}
	
	//*-------------------------------------------------------------------------
	//* data
	//*-------------------------------------------------------------------------
	public static MessageUI main { get; set; }

	/// <summary> 메세지 표시 활성화 </summary>
	/// <param name="message"> 표시 할 메세지 </param>
	public static void Active(string message, float activeTime = -1f, bool isActiveBlock=true, bool isAlert=false, Action onEvent = null, bool isSkip=true)
	{
		if (null != main)
		{
			main.SetActive(true);
			main.SetMessage(message);
			// A negative activeTime takes the common table value in milliseconds divided by 1000,
			// so 3000 gives 3 seconds.
			main.SetActiveTime(activeTime < 0f ? GameCommonTBL.GetData(GameCommonData.POPUP_CLOSE_MAX) / 1000.0f : activeTime, onEvent, isSkip);
			main.SetActiveBlock(isActiveBlock);
			main.SetBackground(isAlert);
		}
	}

	public static void Active(int message, float activeTime = -1f, bool isActiveBlock = true, bool isAlert = false, Action onEvent = null, bool isSkip = true)
	{
		// The int overloads look the text up by ID with Utility.GetString. The overloads whose
		// second parameter is a bool only reorder the arguments.
		Active(Utility.GetString(message), activeTime, isActiveBlock, isAlert, onEvent, isSkip);
	}

	public static void Active(string message, bool isSkip, float activeTime = -1f, Action onEvent = null, bool isActiveBlock = true, bool isAlert = false)
	{
		Active(message, activeTime, isActiveBlock, isAlert, onEvent, isSkip);
	}

	public static void Active(int message, bool isSkip, float activeTime = -1f, Action onEvent = null, bool isActiveBlock = true, bool isAlert = false)
	{
		Active(message, activeTime, isActiveBlock, isAlert, onEvent, isSkip);
	}

	public static void Break()
	{
		if(null != main)
		{
			main.SetActive(false);
		}
	}
};
