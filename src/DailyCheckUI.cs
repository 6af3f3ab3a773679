/*
 * Runs the monthly daily attendance board. It builds one pooled day element per reward in a
 * DailyGiftList, shows the final reward and the cost of the next extra attendance, and on a first
 * open may send the attendance update request. AdjustCheck(today, contCount) then marks the
 * checked days and starts today's check effect. When that effect ends, EndCheckEffect shows the
 * day's reward dialog and, on a first open, the continuous attendance gift. While effectCheck is
 * true, closing and adding attendance do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;
using Manage;

public class DailyCheckUI : UIBase
{

	[SerializeField]
	private UIGrid          grid_List;

	[SerializeField]
	private GameObject      element_Daily;

	[SerializeField]
	private UIScrollView    sv;

	private int				m_LoginMonth;

	private int				m_LoginTerm;

	private int				m_LoginCount;

	/// <summary>
	/// Day elements keyed by day number, from 1 to the reward count, rebuilt by Apply_RewardList.
	/// </summary>
	private Dictionary<int, GameObject>			dailyObjList;

	[SerializeField]
	private Unit.ItemUnitUI	itemUI;
	
	[SerializeField]
	private UILabel			label_LastReward;

	[SerializeField]
	private UILabel			label_AddAtendanceTitle;

	[SerializeField]
	private UILabel			label_AddAtendanceCost;

	[SerializeField]
	private UIButton			btn_ReCheck;

	[SerializeField]
	private UILabel			label_OKTitle;

	[SerializeField]
	private UIButton			btn_OK;
	
	private DailyData			daily { get { return Singleton<UserBase>.Inst.dailyData; } }

	private bool			itemPopup;

	private GameObjectPool	goPool_Daily;

	private DailyGiftList	m_dailyList { get; set; }

	/// <summary>
	/// True from AdjustDaily until EndCheckEffect runs. While it is set, Shuts, OnClick_Close and
	/// OnClickAddAttendance neither close the board nor add attendance.
	/// </summary>
	private bool				effectCheck;

	public bool					firstOpen { get; private set; }

	[HeaderAttribute("Continue Daily Check")]

	[SerializeField]
	private ContinueDailyCheckUI	continueDailyCheckUI;

	public dgOnUIEventArg1		onClickElement;

	public dgOnUIEventArg1		onClickAddAtendance;

	public override void Init()
	{
		base.Init();

		// The null checks let Init run again after Clear without making a second pool. Clear sets
		// the dictionary to null, so Init must run before the next Apply.
		if (null == dailyObjList)
			dailyObjList = new Dictionary<int, GameObject>();

		if( null == goPool_Daily)
			goPool_Daily = GameObjectPool.MakeComponent(gameObject, element_Daily, 30, 1);

		if (continueDailyCheckUI != null)
		{
			continueDailyCheckUI.Init();
		}

		UIUtil.SetLabel( label_LastReward, 936024 );
		UIUtil.SetLabel( label_AddAtendanceTitle, 936019 );
		UIUtil.SetLabel( label_OKTitle, 900081 );
		UIUtil.SetLabel( transform, "LabelGx_ResetDesc", 936040 );
	}

	public override void Clear()
	{
		dailyObjList.Clear();
		dailyObjList = null;

		base.Clear();
	}

	public override bool Shuts()
	{
		// Returns true in both cases, but the board closes only when no check effect is playing.
		if( !effectCheck )
		{
			OnClick_Close();
		}
		return true;
	}

	public void Apply( int loginMonth, int loginCount, int loginTerm, DailyGiftList dailyList, bool firstOpen = true, bool isPlayCheckEffect = true )
	{
		m_dailyList			= dailyList;
		m_LoginMonth		= loginMonth;
		m_LoginCount		= loginCount;
		m_LoginTerm			= loginTerm;
		effectCheck			= false;
		this.firstOpen		= firstOpen;

		Apply_LastRewardItem( dailyList );

		Apply_RewardList();

		// Shows the cost for the day after the current count, capped at maxDay: with maxDay 28, a
		// count of 10 shows day 11 and a count of 28 shows day 28.
		DailyGiftData tData = m_dailyList.GetData( ( (m_LoginCount+1) <= dailyList.maxDay ) ? m_LoginCount+1 : dailyList.maxDay );
		if( tData != null )
		{
			UIUtil.SetLabel( label_AddAtendanceCost, tData.nCost);
		}

		if( firstOpen )
		{
			// For terms 1 to 12 the update is requested only while days remain; for any other term
			// it is always requested.
			if( m_LoginTerm <= 12 && m_LoginTerm >= 1 )
			{
				if( loginCount < dailyList.maxDay )
					GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE();
			}
			else
			{
				GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE();
			}
		}
		else
		{
			// Reopening redraws the checks from each entry's isCheck without starting an effect.
			AdjustCheck();
		}
	}

	public void ApplyContinueUI()
	{
		if( continueDailyCheckUI == null )
			return;

		continueDailyCheckUI.Apply(Singleton<UserBase>.Inst.continueDailyData);
	}

	private void Apply_LastRewardItem( DailyGiftList dailyList )
	{
		if( dailyList == null )
			return;
		DailyGiftData tData = dailyList.GetData( dailyList.maxDay );
		if( tData != null && itemUI != null )
		{
			itemUI.SetToolTip(null);
			itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
			itemUI.Apply( new ItemUnit( tData.nItemUID, tData.nItemValue ) );
		}
	}

	private void Apply_RewardList()
	{
		if( m_dailyList == null )
			return;


		// The scroll view is on while the grid is rebuilt and turned off at the end, as in NewDailyCheckUI.
		SetScrollViewState(true);

		goPool_Daily.Remove(grid_List.gameObject);

		dailyObjList.Clear();
		for( int i = 0; i < m_dailyList.lstData.Count; ++i )
		{
			DailyGiftData item = m_dailyList.lstData[i];
			GameObject poolElement	= MakePoolElement(grid_List.gameObject, item);

			if( poolElement != null )
			{
				Element_Daily element = poolElement.GetComponent<Element_Daily>();

				// Only the last entry shows the max effect group.
				bool isMaxDay = m_dailyList.lstData.Count - 1 <= i;
				UIUtil.SetActive(element.efx_MaxGroup, isMaxDay);

				// Keys are positions plus one, so the later lookups by nDay find an element only
				// when each entry's nDay equals its position plus one.
				element.day = i + 1;

				dailyObjList.Add(element.day, poolElement);
			}

		}
		grid_List.repositionNow = true;

		SetScrollViewState(false);
	}

	private void SetScrollViewState( bool state )
	{
		if( sv != null ) sv.enabled = state;
	}

	private GameObject MakePoolElement( GameObject grid, DailyGiftData data )
	{
		GameObject element	= goPool_Daily.AddChild(grid);
		if(element == null) return null;

		Element_Daily group		= element.GetComponent<Element_Daily>();
		if(group != null)
		{
			// Each element starts unchecked with its effect off, and the end of its check
			// animation calls EndCheckEffect.
			group.Apply( data.nItemUID, data.nItemValue );
			group.ActiveCheck( false );
			group.ActiveCheck_Effect( false );
			group.endCheckAnimation	= EndCheckEffect;
			
			UIUtil.SetLabel( group.label, data.nDay.ToString() );
			
			UIUtil.SetActive( group.sprite_BorderEdge, data.isBorderValid );
			
			if( data.isBorderValid )
			{
				UIUtil.SetSprite( group.sprite_BorderEdge, data.szBorderName );
			}

			// 스프라이트 색
			Color color = 0 < data.nColorID ? ContentsColorTBL.GetColor( data.nColorID ) : ContentsColorTBL.GetColor(8);
			UIUtil.SetColor( group.sprite, color );
		}

		return element;
	}

	private string GetItemIcon( int itemUID )
	{
		ItemTBLData tData = ItemTBL.GetData( itemUID );
		return tData.itemIcon;
	}

	public void AdjustCheck( int today, int contCount )
	{
		AdjustDaily( today );

		AdjustContinue( contCount );
	}

	/// <summary>
	/// Adjust the daily.
	/// </summary>
	/// <param name="today">day</param>
	private void AdjustDaily( int today )
	{
		m_LoginCount = today;
		effectCheck	 = true;

		foreach( DailyGiftData item in m_dailyList.lstData )
		{
			GameObject group	= null;
			dailyObjList.TryGetValue(item.nDay, out group);
			if( group == null)
				continue;

			Element_Daily element	= group.GetComponent<Element_Daily>();
			if( element == null)
				continue;

			// With today 5, day 5 plays its check effect, days 1 to 4 are checked and later days
			// are unchecked; today's own check mark is left as it was.
			if( element.day == today )
			{
				element.ActiveCheck_Effect( true );
			}
			else
			{
				element.ActiveCheck(element.day < today? true : false);
				element.ActiveCheck_Effect( false );
			}
		}
	}

	private void AdjustContinue( int attendCount )
	{
		if(continueDailyCheckUI == null)
			return;

		continueDailyCheckUI.Adjust( attendCount );
	}

	/// <summary>
	/// 인앱 결재로 인하여 출첵만 변경됨 이펙트 중복될 수 있으니 토시하나도 건들지 말기
	/// </summary>
	public void AdjustCheck()
	{
		foreach( DailyGiftData item in m_dailyList.lstData )
		{
			GameObject group	= null;
			dailyObjList.TryGetValue(item.nDay, out group);
			if( group == null) continue;
			
			Element_Daily element	= group.GetComponent<Element_Daily>();
			if( element == null) continue;

			// Unlike AdjustDaily, this leaves effectCheck unchanged.
			element.ActiveCheck(item.isCheck);
			element.ActiveCheck_Effect( false );
		}
	}

	private void EndCheckEffect()
	{
		effectCheck = false;
		// The reward is looked up again from the table by m_LoginTerm and m_LoginCount rather than
		// from m_dailyList. If any lookup fails, no dialog opens, and effectCheck has already been
		// cleared.
		DailyGiftList	dailyList = DailyGiftTBL.GetDataList( m_LoginTerm );
		if( dailyList == null) return;

		DailyGiftData tData = dailyList.GetData( m_LoginCount );
		if( tData == null ) return;

		ItemTBLData itemTbl = ItemTBL.GetData( tData.nItemUID );
		if( itemTbl == null ) return;

		string message= null;
		// The message text depends on firstOpen and is formatted with the login count.
		if(firstOpen)
		{
			message = string.Format(Utility.GetString(936018),m_LoginCount);
		}
		else
		{
			message = string.Format(Utility.GetString(936027),m_LoginCount);
		}

		// Closing this dialog calls CheckContinueAttend, which chains the continuous attendance
		// gift after the day's reward.
		MessageItemBoxExUI.OpenDialog
		(
			MessageItemBoxExUI.TYPE.Item,
			tData.nItemUID,
			tData.nItemValue,
			MsgType.Ok,
			( MsgID id ) => CheckContinueAttend(),
			NotiType.Notification,
			null,
			message,
			null,
			null
		);

		effectCheck = false;
	}

	private void CheckContinueAttend()
	{
		// The gift dialog appears only on a first open and only when the gift is valid.
		if( firstOpen )
		{
			ContinueDailyData continueData = Singleton<UserBase>.Inst.continueDailyData;
			DailyContGiftData giftData = continueData.GetGiftItem();
			if( giftData == null || giftData.isValid == false )
				return;

			MessageItemBoxExUI.OpenDialog
			(
				MessageItemBoxExUI.TYPE.Item,
				giftData.itemUID,
				giftData.itemValue,
				MsgType.Ok,
				null,
				NotiType.Notification,
				null,
				Utility.GetStringFormat( 936044, continueData.attendCount ),
				null,
				null
			);
		}
	}

	public bool ActiveEffectCheck()
	{
		return effectCheck;
	}

	public void		SetLoginCount( byte count ) 
	{
		m_LoginCount = count;
	}

	public void OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0, 0);
		// The sound plays before this check, so it is heard even when the close is blocked.
		if(effectCheck) return;
		this.SetActive( false );
	}

	public void OnClick_OkAndEffPlay( MsgID id )
	{
		// Checks that m_LoginCount is a valid key: the keys are the days, 1 to the list's count.
		if( m_LoginCount == 0 || dailyObjList.Count < m_LoginCount ) return;

		// Turns on the Eff_Check child of the current day's element.
		GameObject effect = GameObjectUtil.FindChildByName(dailyObjList[m_LoginCount], "Eff_Check" );

		if(effect != null)
		{
			effect.SetActive(true);
		}
	}

	public void OnClickAddAttendance()
	{
		if( ActiveEffectCheck() ) return;
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0, 0);
		// Counts above 28 stop here with a message before any next-day lookup.
		if( m_LoginCount > 28 )
		{
			MessageUI.Active( 936039, -1, true );
			return;
		}
		if( onClickAddAtendance != null )
		{
			// The handler receives the next day's cost: with m_LoginCount 10 that is day 11. A
			// missing day shows a message instead.
			DailyGiftData tData = m_dailyList.GetData( m_LoginCount + 1 );
			if( tData == null )
			{
				MessageUI.Active( 936026, -1, true );
				return;
			}
			onClickAddAtendance( tData.nCost );
		}
	}
}
