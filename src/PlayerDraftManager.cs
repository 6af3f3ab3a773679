using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Token state for the draft; the caps come from the define table when it is constructed.
/// </summary>
public class PlayerDraftTokenInfo
{
	public PlayerDraftTokenInfo()
	{
		dailyMax				= DraftDefineTBL.GetData( DraftDefineDataType.Token_Default );
		remainMax				= DraftDefineTBL.GetData( DraftDefineDataType.Token_Gauge_Max );
	}

	/// <summary>
	/// 현재 보유 중인 오늘 지급 토큰.
	/// </summary>
	public int dailyToken { get; private set; }

	/// <summary>
	/// 오늘 지급되는 토큰 갯수.
	/// </summary>
	public int dailyMax { get; private set; }

	/// <summary>
	/// 이전 토큰 갯수.
	/// </summary>
	public int prevToken { get; private set; }

	/// <summary>
	/// 이전과 현재까지 받은 토큰 갯수.
	/// </summary>
	public int getToken { get; private set; }

	/// <summary>
	/// 현재까지 잔여량으로 남은 회수권 토큰량.
	/// </summary>
	public int remainToken { get; private set; }

	/// <summary>
	/// 잔여량 최대치
	/// </summary>
	public int remainMax { get; private set; }

	/// <summary>
	/// 토큰 지급이 시작되는지 체크
	/// </summary>
	public bool isTakeNomination { get { return ( 0 < remainMax && remainMax <= remainToken ) ? true : false; } }

	public void SetRemainToken( int token )
	{
		// The previous total must be saved before it is overwritten so the gain can be found:
		// going from 3 to 5 gives getToken 2.
		prevToken				= remainToken;
		getToken				= token - prevToken;
		remainToken				= token;
	}

	public void SetDailyToken( int token )
	{
		dailyToken				= token;
	}

	/// <summary>
	/// A struct field is changed in place through Active; a copy of it would not keep the change.
	/// </summary>
	public ExpireTimer waitTokenTime;
	public void SetTokenTime( int seconds )
	{
		waitTokenTime.Active( seconds );
	}
}

public class PlayerDraftManager : Singleton<PlayerDraftManager>
{
	#region Property

	/// <summary>
	/// 드래프트 번호
	/// </summary>
	public int draftNo { get; private set; }

	/// <summary>
	/// 드래프트 타입
	/// </summary>
	public byte draftType { get; private set; }

	/// <summary>
	/// Timer fields, not properties, so Active changes the stored timers directly.
	/// </summary>
	public ExpireTimer beginTime;
	public ExpireTimer endTime;

	/// <summary>
	/// 선수 드래프트 모드 
	/// </summary>
	public DraftModeType modeType { get { return GetModeType(); } }

	/// <summary>
	/// 선수 드래프트 객체 생성 모드 상태인지 확인 
	/// </summary>
	public bool isCreateMode { get { return modeType == DraftModeType.Create ? true : false; } }

	/// <summary>
	/// 선수 드래프트 전체 리셋 상태인지 확인.
	/// </summary>
	public bool isResetMode { get { return modeType == DraftModeType.Reset ? true : false; } }

	/// <summary>
	/// 선수 드래프트 진행 상태인지 확인.
	/// </summary>
	public bool isProgressMode { get { return modeType == DraftModeType.Progress ? true : false; } }

	/// <summary>
	/// 선수 드래프트 결과 상태인지 확인.
	/// </summary>
	public bool isResultMode { get { return modeType == DraftModeType.Result ? true : false; } }

	/// <summary>
	/// 토큰 정보.
	/// </summary>
	public PlayerDraftTokenInfo tokenInfo { get; private set; }

	/// <summary>
	/// 잔여 토큰 갯수
	/// </summary>
	public int remainToken { get { return ( tokenInfo != null ) ? tokenInfo.remainToken : 0; } }

	/// <summary>
	/// 오늘 지급된 토큰 갯수.
	/// </summary>
	public int dailyToken { get { return ( tokenInfo != null ) ? tokenInfo.dailyToken : 0; } }

	/// <summary>
	/// 지명 순서가 등록된 슬롯 리스트 - 현재 지명 순서가 슬롯 카운트를 넘어가면 0 처리.
	/// </summary>
	public PlayerDraftBaseList lstDrafts { get; private set; }

	/// <summary>
	/// 지명 검색 정보.
	/// </summary>
    public PlayerDraftResultInfo searchInfo { get; private set; }

	/// <summary>
	/// 지명 결과 정보.
	/// </summary>
	public PlayerDraftResultInfo resultInfo { get; private set; }

	/// <summary>
	/// 지명이 마지막에 도달했는지 확인.
	/// </summary>
	public bool isMaxPick { get { return lstDrafts.isValid && ( isProgressMode || isResultMode ) ? ( lstDrafts.count < pickSlotNo ) ? true : false : false; } }

	#endregion

	#region Pick

	/// <summary>
	/// 지명 순서.
	/// </summary>
	public int pickSlotNo { get; private set; }

	/// <summary>
	/// 지명 순서가 잠겨 있는지 여부.
	/// </summary>
	public bool isPickSlotLock { get; private set; }

	/// <summary>
	/// 다음 지명 슬롯
	/// </summary>
	public PlayerDraftBase nextPickBase { get; private set; }

	/// <summary>
	/// 현재 지명 카운트.
	/// </summary>
	public int currPickCount { get { return ( 0 < pickSlotNo ) ? pickSlotNo - 1 : 0; } }

	/// <summary>
	/// 이전 지명 슬롯 번호 - 지명 순서.
	/// </summary>
	public int prevPickSlotNo { get; private set; }

	#endregion

	#region Blind

    //! 이번 지명 에서 등장한 - 베이직 드래프트 슬롯에 입력 가능한 -  종류 리스트
    public List<int> lstBlindBasicKind { get; private set; }

    //! 이번 지명 에서 등장한 - 프리미엄 드래프트 슬롯에 입력 가능한 - 종류 리스트
    public List<int> lstBlindPremiumKind { get; private set; }

    //! 이번 지명 에서 등장한 - 맥스 드래프트 슬롯에 입력 가능한 - 종류 리스트
    public List<int> lstBlindMaxKind { get; private set; }

	#endregion

	#region Initialize - Destroy - Clear

	/// <summary>
	/// 초기화
	/// </summary>
	public void Initialize()
	{
		tokenInfo				= new PlayerDraftTokenInfo();
		lstDrafts				= new PlayerDraftBaseList();
        searchInfo              = new PlayerDraftResultInfo();
        resultInfo              = new PlayerDraftResultInfo();

        lstBlindBasicKind       = new List<int>();
        lstBlindPremiumKind     = new List<int>();
        lstBlindMaxKind         = new List<int>();
    }

    /// <summary>
    /// 소멸
    /// </summary>
    public void Destroy()
    {
		if ( lstDrafts != null )
		{
			lstDrafts.Clear();
		}
        if ( searchInfo != null )
        {
            searchInfo.Clear();
        }
        if ( resultInfo != null )
        {
            resultInfo.Clear();
        }
        if ( lstBlindBasicKind != null )
        {
            lstBlindBasicKind.Clear();
        }
        if( lstBlindPremiumKind != null )
        {
            lstBlindPremiumKind.Clear();
        }
        if ( lstBlindMaxKind != null )
        {
            lstBlindMaxKind.Clear();
        }
    }

	/// <summary>
	/// 클리어
	/// </summary>
	public void Cleanup()
	{
		draftNo					= 0;
		draftType				= 0;
		pickSlotNo				= 0;
		prevPickSlotNo			= 0;
		// After cleanup the pick order is locked until it is set again.
		isPickSlotLock			= true;
		lstDrafts.Clear();
        // Cleanup keeps resultInfo and token state; they are reset through SetDraftType and
        // Initialize.
        searchInfo.Clear();
        lstBlindBasicKind.Clear();
        lstBlindPremiumKind.Clear();
        lstBlindMaxKind.Clear();
    }

    /// <summary>
    /// 개별 클리어
    /// </summary>
    public void BlindListClear()
    {
        lstBlindBasicKind.Clear();
        lstBlindPremiumKind.Clear();
        lstBlindMaxKind.Clear();
    }


    #endregion

    #region Edit

    /// <summary>
    /// 진행할 드래프트 타입을 생성.
    /// </summary>
    public void SetDraftType( int draftNo, byte draftType )
	{
		this.draftNo			= draftNo;
		this.draftType			= draftType;

		// The slot list is rebuilt for the new draft and the old result is discarded, so no
		// previous picks carry over.
		lstDrafts.SetDraftListCreate( draftNo, draftType );

		resultInfo.Clear();
	}

	/// <summary>
	/// 드래프트 시작 까지 남은 시간.
	/// </summary>
	public void SetBeingTime( int seconds )
	{
		beginTime.Active( seconds );
	}

	/// <summary>
	/// 드래프트 종료 까지 남은 시간.
	/// </summary>
	public void SetEndTime( int seconds )
	{
		endTime.Active( seconds );
	}

	/// <summary>
	/// 회수권 지급 대기 시간.
	/// </summary>
	public void SetTokenTime( int seconds )
	{
		tokenInfo.SetTokenTime( seconds );
	}

	/// <summary>
	/// 보유 토큰 현황.
	/// </summary>
	public void SetRemainToken( int token )
	{
		tokenInfo.SetRemainToken( token );
	}

	/// <summary>
	/// 지급 된 토큰 수
	/// </summary>
	public void SetDailyToken( int token )
	{
		tokenInfo.SetDailyToken( token );
	}

	/// <summary>
	/// 현재 지명 슬롯의 이전 슬롯 번호
	/// </summary>
	public void SetPrevPickNo( int slotNo )
	{
		prevPickSlotNo			= slotNo;
	}

	/// <summary>
	/// 현재 지명 슬롯의 이전 슬롯 번호 초기화.
	/// </summary>
	public void ResetPrevPickNo()
	{
		prevPickSlotNo			= 0;
	}

	/// <summary>
	/// 현재 지명 슬롯 변경.
	/// </summary>
	public void SetPickNo( int slotNo )
	{
		if ( lstDrafts != null )
		{
			if ( lstDrafts.count < slotNo )
			{
				// This reset to 0 is overwritten at once by the next line, so pickSlotNo always
				// ends up as slotNo.
				pickSlotNo			= 0;
			}
			pickSlotNo				= slotNo;

			// nextPickBase is null when no slot has this number, for example beyond the last slot.
			nextPickBase			= lstDrafts.FindBySlotNo( pickSlotNo );
		}
	}

	/// <summary>
	/// 지명 순서가 잠금 해제된 슬롯이 있는지 여부 변경.
	/// </summary>
	public void SetPickSlotLock( int slotNo, int btLock )
	{
		// Any nonzero byte counts as locked.
		SetPickSlotLock( slotNo, 0 < btLock );
	}
	
	/// <summary>
	/// 지명 순서가 잠금 해제된 슬롯이 있는지 여부 변경.
	/// </summary>
	public void SetPickSlotLock( int slotNo, bool bLock )
	{
		PlayerDraftBase draftBase		= lstDrafts.FindBySlotNo( slotNo );
		if ( draftBase != null )
		{
			// Locking a slot closes it; unknown slot numbers are ignored.
			draftBase.isOpen			= !bLock;
		}
	}

    /// <summary>
    /// 지명 슬롯 번호로 PlayerDraftBase 객체를 찾아 반환.
    /// </summary>
    public PlayerDraftBase GetDraftBase( int slotNo )
    {
        if(lstDrafts != null && 0 < lstDrafts.count)
        {
            return lstDrafts.FindBySlotNo( slotNo );
        }
        return null;
    }

	#endregion

	#region etc.

	/// <summary>
	/// 드래프트 시간에 따른 드래프트 모드 분석>
	/// </summary>
	DraftModeType GetModeType()
	{
		// 드레프트 종료 타이머가 지명 시작 타이머 전에 만료 되었다면 ( 생성 모드 )
		if(endTime.remainTime < beginTime.remainTime && beginTime.isExpire == true)
		{
			return DraftModeType.Create;
		}
		// 지명 시작 타이머가 만료 되었더라도 드래프트 종료 타이머가 만료되지 않았으면 ( 진행 모드 )
		else if(beginTime.isExpire == true && endTime.isExpire == false)
		{
            return DraftModeType.Progress;
		}
		// 지명 시작 타이머와 드래프트 종료 타이머가 둘다 만료되었고.. 지명 시작 타이머 보다 드래프트 종료 타이머가 늦게 만료되었다면 ( 결과 모드 )
		else if(beginTime.remainTime < endTime.remainTime && endTime.isExpire == true)
		{
			return DraftModeType.Result;
		}
		// 드래프트 종료 타이머는 만료되었는데 지명 시작 타이머가 만료되지 않았다면 ( 리셋 모드 )
		else if(endTime.isExpire == true && beginTime.isExpire == false)
		{
			return DraftModeType.Reset;
		}

		return DraftModeType.None;
	}
	#endregion
}
