using UnityEngine;

public class SearchPlayerInfo
{
	/// <summary>
	/// Setting playerID first creates the player, which must exist before auctionPrice can be
	/// stored.
	/// </summary>
	public SearchPlayerInfo( int _playerID, long _auctionPrice )
    {
		playerID				= _playerID;
		auctionPrice			= _auctionPrice;
    }

	#region Property

	/// <summary>
	/// 선수 정보
	/// </summary>
	public PlayerBase player { get; private set; }

	/// <summary>
	/// 선수 유니크 아이디.
	/// </summary>
	public int playerID { get { return player != null ? player.playerID : 0; } set { SetPlayer( value ); } }

	/// <summary>
	/// 경매가 - 선수의 수수료 적용 구매완료가
	/// </summary>
	public long auctionPrice { get { return ( player != null ) ? player.price : 0; } set { if ( player != null ) player.price = value; } }

    /// <summary>
    /// 데이터가 정상인지..
    /// </summary>
        public bool isValid { get { return ( 0 < playerID && null != player ) ? true : false; } }

	#endregion

	#region Edit

	/// <summary>
	/// 드래프트 정보 변경
	/// </summary>
	void SetPlayer( int playerID )
	{
		// Always builds a fresh player, so player is non-null even for ID 0; isValid therefore
		// also checks the ID.
		player					= new PlayerBase( 0, playerID );
	}

    #endregion

    #region Compare

    /// <summary>
    /// 가격 내림 차순으로 정렬되도록 비교
    /// </summary>
    static public int CompareByAuctionPrice( SearchPlayerInfo left, SearchPlayerInfo right ) 
	{
		// Sorts descending: the highest auction price comes first.
		if ( left.auctionPrice > right.auctionPrice )
			return -1;
		if ( left.auctionPrice < right.auctionPrice )
			return 1;
		return 0;
	}

    #endregion
}
