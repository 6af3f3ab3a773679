/*
 * Shows a shared waiting overlay through the static main instance. It counts overlapping requests
 * so that it hides only after every show has been matched by a hide. Active(true) and
 * Active(false) adjust that count, while Break forces the overlay off, resets the count and sets
 * the background alpha to zero. Init records the background's starting alpha so later shows can
 * restore it.
 */
using UnityEngine;

//*-----------------------------------------------------------------------------
/// <summary>
/// File : WaitingUI.cs
/// </summary>
//*-----------------------------------------------------------------------------

public class WaitingUI : UIBase
{
    [SerializeField]
    UILabel uiText = null;
	[SerializeField]
	UISprite spriteBG;

	int			activeCount;
	float		alphaBG;

	//*-------------------------------------------------------------------------
	//*-------------------------------------------------------------------------
	public override void Init()
    {
		base.Init();

		if (null == uiText)
		{
			uiText = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Information");
		}

		if(null!=spriteBG)
		{
			alphaBG = spriteBG.alpha;
		}
		activeCount = 0;
    }

    //*-------------------------------------------------------------------------
    //*-------------------------------------------------------------------------
    public override void Clear()
    {
		activeCount = 0;
		base.Clear();
    }

	//*-------------------------------------------------------------------------
	//*-------------------------------------------------------------------------
	public override bool Shuts()
	{
		return true;
	}

	//*-------------------------------------------------------------------------
	//*-------------------------------------------------------------------------
	public void SetText(string text = null)
	{
		if (null == uiText)
		{
			return;
		}
		uiText.text = text;
	}

	//*-------------------------------------------------------------------------
	//*-------------------------------------------------------------------------
	public void SetActive(bool value, bool force, bool isBG)
	{
		LOG("[WaitingUI] value({0}), force({1}), count({2})", value, force, activeCount);
		// 강제로 온오프시키는 플래그
		if (false == force)
		{ 
			// 로딩중이 아니었을 경우
			if (true == value)
			{
				if (true == isActive)
				{
					// A show while already visible only raises the count. Two Active(true) calls
					// give 2, and the first Active(false) drops the count to 1 and keeps the
					// overlay up. isBG is ignored on this path.
					++activeCount;
					return;
				}
				else
				{
					++activeCount;
				}
			}
			// 로딩이었을 경우. 이미 로딩중으로 처리된 상태라면 스택에서 최대 숫자 제거 
			else
			{
				// A hide while already hidden leaves the count alone and just hides again.
				if (true == isActive)
				{
					--activeCount;
					if (0 < activeCount)
					{
						return;
					}
				}
			}
		}
		else
		{ 
			// A forced call resets the count whatever value is, so the next normal show starts
			// from 1.
			activeCount = 0;
		}
		base.SetActive(value);
		// The background keeps its recorded alpha when isBG is true and becomes fully transparent
		// otherwise.
		spriteBG.alpha = isBG ? alphaBG : 0f;
	}
    
    private void LOG(string format, params object[] args)
    {
    }
    
    //*-------------------------------------------------------------------------
    //* data
    //*-------------------------------------------------------------------------
    public static WaitingUI main { get; set; }

    /// <summary> UI활성화 </summary>
    /// <param name="value"> 활성화/비활성화 </param>
    /// <param name="text"> 표시 할 메세지 </param>
    public static void Active(bool value, bool isBG=true, string text=null)
    {
		if (null != main)
		{
			if (true == value)
			{
				// Text is set before the count check, so a second show while the overlay is
				// visible still replaces the message.
				main.SetText(text);
			}
			main.SetActive(value, false, isBG);
		}
    }

	/// <summary> Waiting UI를 강제로 끌 때 사용 </summary>
	public static void Break()
	{
		if (null != main)
		{
			main.SetActive(false, true, false);
		}
	}
};
