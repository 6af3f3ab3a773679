using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One nomination slot built from table data; the player is attached later by SetData.
/// </summary>
public class PlayerDraftBase
{
	public PlayerDraftBase( DraftDetailData data )
	{
		// 선수 드래프트 슬롯 초기화.
		slotData		= data;
	}

    #region Property
	/// <summary>
	/// 드래프트 슬롯 기본 정보
	/// </summary>
	public DraftDetailData slotData { get; private set; }

	/// <summary>
	/// 드래프트 슬롯 번호
	/// </summary>
	public int slotNo { get { return slotData != null ? slotData.slotNo : 0; } }

	/// <summary>
	/// 비용이 존재하는지 여부.
	/// </summary>
	public int costTypeNo { get { return slotData != null ? slotData.costType : 0; } }

	/// <summary>
	/// 비용 종류
	/// </summary>
	public E_GAME_MONEY costType { get { return slotData != null ? Manage.Utility.GetMoneyCostType(slotData.costType) : E_GAME_MONEY.eGM_MAX; } }

	/// <summary>
	/// 비용
	/// </summary>
	public int costValue { get { return slotData != null ? slotData.costValue : 0; } }

	/// <summary>
	/// 비용이 필요한 슬롯 여부.
	/// </summary>
	public bool isCostSlot { get { return 0 < costTypeNo && 0 < costValue ? true : false; } }

	/// <summary>
	/// 선수 정보
	/// </summary>
	public PlayerBase player { get; private set; }

	/// <summary>
	/// 선수 유니크 아이디.
	/// </summary>
	public int playerID { get { return player != null ? player.playerID : 0; } set { SetPlayer(value); } }

	/// <summary>
	/// 경매가 - 선수의 수수료 적용 구매완료가
	/// </summary>
	public long auctionPrice { get { return (player != null) ? player.price : 0;  } set { if(player != null) player.price = value; } }

	/// <summary>
	/// 지명 타입
	/// </summary>
	public int nominationType;

	/// <summary>
	/// 선택 여부가 결정되어 열린 슬롯 여부.
	/// </summary>
	public bool isOpen;

	/// <summary>
	/// 지명할 수 있는 슬롯인지 확인
	/// </summary>
	public bool isMyPick { get { return player != null && 0 < nominationType ? true : false; } }

	#endregion

	#region Edit

	/// <summary>
	/// 선수 지명 슬롯 초기화
	/// </summary>
	public void SetData( DraftDetailData data )
	{
		slotData		= data;
	}

	/// <summary>
	/// 선수 지명 슬롯에 선수 정보 추가.
	/// </summary>
	public void SetData( int playerID, int nominationType, long auctionPrice )
	{
		this.playerID				= playerID;
		this.nominationType			= nominationType;
		// Must run after playerID is set, because the price setter writes into the player that was
		// just created.
		this.auctionPrice			= auctionPrice; 
	}

	/// <summary>
	/// 드래프트 정보 변경
	/// </summary>
	void SetPlayer( int playerID )
	{
		// A new PlayerBase is created on every assignment, including playerID 0, so player is
		// never null after this and the slot is always marked open.
		player						= new PlayerBase( 0, playerID );

		if ( player != null )
		{
			isOpen					= true;						// 슬롯이 열린 상태
		}
	}

	#endregion
}

/// <summary>
/// Holds the draft slots; slot numbers are kept unique by Add.
/// </summary>
public class PlayerDraftBaseList
{
    /// <summary>
    /// 생성자
    /// </summary>
    public PlayerDraftBaseList()
	{
		lstDraftBases				= new List<PlayerDraftBase>();
	}

	#region Property

	/// <summary>
	/// 드래프트 종류 타입.
	/// </summary>
	public int draftType { get; private set; }

	/// <summary>
	/// 슬롯 리스트.
	/// </summary>
	public List<PlayerDraftBase> lstDraftBases { get; private set; }

	/// <summary>
	/// 지명된 선수 카운트를 나타내는 프로퍼티
	/// </summary>
	public int count { get { return lstDraftBases != null ? lstDraftBases.Count : 0; } }

	/// <summary>
	/// 선수가 리스트에 유효하게 들어있는지 여부.
	/// </summary>
	public bool isValid { get { return 0 < draftType && 0 < count; } }

	/// <summary>
	/// True only when every slot is filled by a nomination and the list is valid; an empty list is
	/// false because isValid needs count &gt; 0.
	/// </summary>
	public bool isMaxDraft
	{
		get
		{
			if(lstDraftBases != null)
			{
				foreach(PlayerDraftBase pickData in lstDraftBases)
				{
					if(pickData.isMyPick == false)
						return false;
				}
			}

			return isValid;
		}
	}

	#endregion

	#region Edit

	/// <summary>
	/// 지명 리스트 클리어
	/// </summary>
	public void Clear()
	{
		lstDraftBases.Clear();
	}

	/// <summary>
	/// 운영 객체 지명 슬롯 리스트 생성.
	/// </summary>
	public void SetDraftListCreate( int draftNo, int draftType )
	{
		// The list is emptied before rebuilding, so slots from an earlier draft number never
		// remain.
		Clear();

		this.draftType			= draftType;

		DraftDetailDataList table	= DraftListDetailTBL.GetDataList( draftNo, draftType );
		if ( table != null && 0 < table.count )
		{
			foreach ( DraftDetailData tblData in table.lstData )
			{
				// Rows for other draft numbers that the table returns are skipped.
				if ( draftNo == tblData.draftNo )
				{
					Add( tblData );
				}
			}
		}
	}

	public bool AddData(DraftDetailData draftData)
	{
		if(draftData != null)
		{
			PlayerDraftBase sameData	= FindBySlotNo(draftData.slotNo);
			if(sameData != null)
			{
				// An existing slot with the same number is updated in place, which keeps its
				// attached player and nomination.
				sameData.SetData(draftData);
			}
			else
			{
				Add(new PlayerDraftBase(draftData));
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// 지명 슬롯 리스트에서 슬롯 번호로 찾기
	/// </summary>
	/// <param name="slotNo"></param>
	/// <returns></returns>
	public bool IsFindBySlotNo(int slotNo)
	{
		if (lstDraftBases != null && 0 < lstDraftBases.Count)
		{
			foreach (PlayerDraftBase pickData in lstDraftBases)
			{
				if (pickData.slotNo.Equals(slotNo))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 지명 슬롯 리스트에서 선수 아이디로 찾기
	/// </summary>
	/// <param name="playerID"></param>
	/// <returns></returns>
	public bool IsFindByPlayerID(int playerID)
	{
		if (lstDraftBases != null && 0 < lstDraftBases.Count)
		{
			foreach (PlayerDraftBase pickData in lstDraftBases)
			{
				if (pickData.playerID.Equals(playerID))
				{
					return true;
				}
			}
		}
		return false;
	}

    /// <summary>
    /// 지명 슬롯 리스트에서 선수 아이디로 찾기
    /// </summary>
    /// <param name="playerID"></param>
    /// <returns></returns>
    public PlayerDraftBase FindByPlayerID(int playerID)
    {
        if(lstDraftBases != null && 0 < lstDraftBases.Count)
        {
            foreach(PlayerDraftBase pickData in lstDraftBases)
            {
                if(pickData.playerID == playerID)
                {
                    return pickData;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 지명 슬롯 리스트에서 슬롯 번호로 찾기
    /// </summary>
    /// <param name="slotNo"></param>
    /// <returns></returns>
    public PlayerDraftBase FindBySlotNo(int slotNo)
	{
		if (lstDraftBases != null && 0 < lstDraftBases.Count)
		{
			foreach (PlayerDraftBase pickData in lstDraftBases)
			{
				if (pickData.slotNo == slotNo)
				{
					return pickData;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 지명 슬롯 정보 수정.
	/// </summary>
	/// <param name="data"></param>
	public bool Set(DraftDetailData data)
	{
		PlayerDraftBase playerBase			= FindBySlotNo(data.slotNo);
		if ( playerBase != null )
		{
			playerBase.SetData( data );
			return true;
		}
		return false;
	}

	/// <summary>
	/// 지명 슬롯 정보 수정.
	/// </summary>
	/// <param name="pbBase"></param>
	public bool Set(PlayerDraftBase pbBase)
	{
		if (pbBase != null)
		{
			PlayerDraftBase base_tmp			= FindBySlotNo(pbBase.slotNo);
			if (base_tmp != null)
			{
				// The stored slot with the same number is replaced by the given one.
				lstDraftBases[lstDraftBases.IndexOf(base_tmp)]	= pbBase;
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// 지명 슬롯 추가.
    /// </summary>
    public bool Add(DraftDetailData data)
    {
		if(data != null && IsFindBySlotNo(data.slotNo) == false)
		{
			lstDraftBases.Add( new PlayerDraftBase(data) );
			return true;
		}
		return false;
    }

	/// <summary>
	/// 지명 슬롯 추가.
	/// </summary>
	public bool Add(PlayerDraftBase pbBase)
	{
		if (pbBase != null && IsFindBySlotNo(pbBase.slotNo) == false)
		{
			lstDraftBases.Add(pbBase);
			return true;
		}
		return false;
	}

	/// <summary>
	/// 지명 슬롯 제거.
	/// </summary>
	public bool Remove(int slotNo)
	{
		if (lstDraftBases != null && 0 < lstDraftBases.Count)
		{
			foreach (PlayerDraftBase pickData in lstDraftBases)
			{
				if (pickData.slotNo.Equals(slotNo))
				{
					// Removing inside foreach is fine only because the method returns at once
					// afterwards.
					lstDraftBases.Remove(pickData);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 지명 선수 종류별 지명 리스트로 선수 리스트가 적용되었을 경우 적용될 수 없는 선수 리스트 반환.
	/// </summary>
	public List<int> GetInvalidByKinds( int itemID )
	{
		ItemTBLData tblItemData				= ItemTBL.GetData( itemID );
		return GetInvalidByKinds( tblItemData	);
	}
    /// <summary>
    /// 지명 선수 종류별 지명 리스트로 선수 리스트가 적용되었을 경우 적용될 수 없는 선수 리스트 반환.
    /// </summary>
    public List<int> GetInvalidByKinds( ItemTBLData tblItemData )
    {
        List<int> invalidKinds			= new List<int>();
        List<int> playerKinds			= PlayerDefineKindTBL.GetAllKindID();
        if ( playerKinds != null && 0 < playerKinds.Count )
        {
            foreach ( int kind in playerKinds )
            {
                // A kind is invalid when IsValidByKind is false, and that includes kinds with no
                // table row.
                if ( !IsValidByKind( tblItemData, kind ) )
                {
                    invalidKinds.Add( kind );
                }
            }
        }

        return invalidKinds;
    }

	/// <summary>
	/// 지명 선수 종류별 지명 리스트로 선수 리스트가 적용되었을 경우 적용될 수 없는 선수 리스트 반환.
	/// </summary>
	public List<int> GetInvalidByKinds(ItemData itemData)
    {
        List<int> invalidKinds			= new List<int>();
        List<int> playerKinds			= PlayerDefineKindTBL.GetAllKindID();
        if ( playerKinds != null && 0 < playerKinds.Count )
        {
            foreach ( int kind in playerKinds )
            {
                if ( !IsValidByKind(itemData, kind ) )
                {
                    invalidKinds.Add( kind );
                }
            }
        }

        return invalidKinds;
    }

    /// <summary>
	/// 선수 종류별 지명 리스트로 선수 리스트가 적용될 수 있는지 여부.
	/// </summary>
	public bool IsValidByKind( ItemTBLData itemData, int kind )
	{
		DraftNominationKindData typeData	= DraftNominationTBL.GetData( draftType, kind );
		if ( typeData != null )
		{
			// 지명 선수 효과 타입 별 지명 허용 수
			DraftNominationItemData itemTable	= typeData.GetData( itemData.effectCategory );
			if ( itemTable != null )
			{
				int pickCount					= 0;

				// 지명 선수 리스트에서 선수의 카운트 적용.
				foreach ( PlayerDraftBase pBase in lstDraftBases )
				{
					// isMyPick guarantees player is not null, so reading cardKind is guarded.
					if ( pBase.isMyPick && pBase.player.cardKind == kind )
					{
						++pickCount;
					}
				}

				// Both caps must still leave room: for example, a kind limit of 3 and an item
				// limit of 2 with 2 picks returns false.
				return ( pickCount < typeData.limitMaxCount && pickCount < itemTable.pickCount );
			}
		}
		// A missing kind row or effect row blocks nomination.
		return false;
	}

    /// <summary>
    /// 선수 종류별 지명 리스트로 선수 리스트가 적용될 수 있는지 여부.
    /// </summary>
    public bool IsValidByKind( ItemData itemData, int kind )
    {
		DraftNominationKindData typeData	= DraftNominationTBL.GetData( draftType, kind );
		if ( typeData != null )
        {
			// 지명 선수 효과 타입 별 지명 허용 수
			DraftNominationItemData itemTable	= typeData.GetData( itemData.nItemEffCategory );
			if ( itemTable != null )
            {
				int pickCount					= 0;

				// 지명 선수 리스트에서 선수의 카운트 적용.
				foreach ( PlayerDraftBase pBase in lstDraftBases )
                {
					// Same rule as the ItemTBLData overload, but it reads the effect category from
					// item data held by the player.
					if ( pBase.isMyPick && pBase.player.cardKind == kind )
                	{
						++pickCount;
                	}
                }

				return ( pickCount < typeData.limitMaxCount && pickCount < itemTable.pickCount );
            }
        }
        return false;
    }

	#endregion
}
