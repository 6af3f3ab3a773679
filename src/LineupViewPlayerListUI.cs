/*
 * Fills a scrolling grid with pooled LineupViewCardItemUI cells, one per player, in list order.
 * Init must run first, because it creates lstPlayers and the pool. Each Apply overload clears the
 * previous cells, builds batter or pitcher info for each player with that player's record, applies
 * it to a cell and wires the cell's events to this list. The cells are kept in dicCardList by
 * uniqueID and the players in lstPlayers. The two overloads differ only in where records come
 * from, and the auction one always uses season mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineupViewPlayerListUI : UIBase 
{
	public dgOnUIEventArg1 onClickCard;
	public dgOnUIEventArg1 onPressCard;

	[SerializeField] private UIScrollView   uiScrollView;   //카드 리스트 스크롤
	[SerializeField] private UIGrid         uiGrid;         //그리드
	[SerializeField] private LineupViewCardItemUI   cardPrefab; //카드 정보
	
	/// <summary>
	/// Created in Initialize. Cells for the grid come from it and go back to it in ClearPool.
	/// </summary>
	private GameObjectPool goPool;    //오브젝트 풀

    //그리드 카드 리스트
	public Dictionary<int, LineupViewCardItemUI> dicCardList { get; private set; }

    //순서대로 선수 정보
    public List<PlayerBase> lstPlayers { get; private set; }

    //초기화
    public override void Init ()
	{
		base.Init();
		
		// If the prefab is missing, neither the list nor the pool is created.
		Initialize();
	}

    //정리
    public override void Clear ()
	{
		base.Clear();
	}

	//초기화
	public bool Initialize()
	{
		//널체크
		if (null == cardPrefab)
		{
			Debug.LogError("[LineupView] LineupViewPlayerListUI : Card Prefab ( null )");
			return false;
		}
		
		//목록 초기화
		lstPlayers	= new List<PlayerBase>();
		
		//오브젝트 풀 초기화
		goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(cardPrefab)), 15, 5);
		
		return true;
	}

	//오브젝트풀 재설정
	public void ClearPool()
	{
		// The grid is only re-laid out when Remove reports that it did something.
		if (goPool.Remove(uiGrid.gameObject))
		{
			uiGrid.repositionNow = true;
		}
		
		// dicCardList must already exist, which both Apply overloads make sure of before calling
		// this.
		dicCardList.Clear();
		lstPlayers.Clear();
	}

    //카드 리스트 정보 (경매)
    public void Apply(LineupBoxSetInfo setInfo, List<PlayerBase> pList, Season.Team team, bool bClickable)
    {
        // Created lazily here, because ClearPool clears it right after.
        if (null == dicCardList)
			dicCardList = new Dictionary<int, LineupViewCardItemUI>();

        //오브젝트풀 초기화
        ClearPool();

        // A null list still leaves the grid cleared, so the view ends up empty.
        if (null == pList)
        {
            Debug.LogError(" [AuctionLineupView] PlayerBase List is exist !! ( null )");
            return;
        }

        //카드 및 리스트 설정
        foreach (var player in pList)
        {
            GameObject cur = goPool.AddChild(uiGrid.gameObject);

            if (null != cur)
            {
                LineupViewCardItemUI item = cur.GetComponent<LineupViewCardItemUI>();

                if (null != item)
                {
                    // In a pitcher-type lineup every player is shown as a pitcher, using
                    // pitcherIndex and the total pitching record.
                    if (setInfo.isPitcherType)
                    {
                        LineupView.PitcherInfo info = new LineupView.PitcherInfo(player, player.pitcherIndex, team.recordInfo.FindPitcherRecord(player.uniqueID, GameRecord.TYPE.TOTAL), setInfo.starterNo);

                        // The auction view always passes season mode, so pitcher stamina bars can
                        // appear here.
                        if (null != info) item.Apply(setInfo, info, true, bClickable);
                    }
                    else if (player.isPitcher)
                    {
                        LineupView.BatterInfo info = new LineupView.BatterInfo(player, player.batterIndex, team.recordInfo.FindBatterRecord(player.uniqueID, GameRecord.TYPE.TOTAL));

                        if (null != info) item.Apply(setInfo, info, true, bClickable);
                    }
                    else
                    {
                        LineupView.BatterInfo info = new LineupView.BatterInfo(player, player.batterIndex, team.recordInfo.FindBatterRecord(player.uniqueID, GameRecord.TYPE.TOTAL));

                        if (null != info) item.Apply(setInfo, info, true, bClickable);
                    }

                    // Selection is set before the handlers are attached, and the handlers are
                    // reattached on every Apply.
                    item.SetSelected(setInfo);
                    item.onClickCard   = OnClickCard;
                    item.onPressCard = OnPressCard;

                    // Keys must be distinct. Dictionary.Add throws on a repeated uniqueID, and
                    // every cell without a card has key 0.
                    dicCardList.Add(item.uniqueID, item);
					lstPlayers.Add(player);
                }
            }

            // Runs once per player, inside the loop.
            uiGrid.Reposition();
        }

        // Returns the scroll to its start after the list has been rebuilt.
        uiScrollView.ResetPosition();
    }

    //마이로스터 체크용
    public bool ApplyMyRosterCheck(bool bCheck)
    {
        // Stays false when no cards were ever built. An empty dictionary returns true.
        bool isSetComplete = false;

        if (null != dicCardList)
        {
            isSetComplete = true;

            foreach (var item in dicCardList)
            {
                var card = item.Value;

                if (null != card)
                {
                    // A player counts as owned when CardManager finds a card for that playerID.
                    PlayerBase mRoster = Singleton<CardManager>.Inst.FindCard2CardID(card.playerID);

                    bool bFavorite = Singleton<AuctionManager>.Inst.IsFavorite(card.playerID);
                    bool bExists = (null != mRoster) ? true : false;

                    card.ApplyRosterCheck(bCheck, bExists, bFavorite);

                    // A single unowned card makes the result false, so with 3 cards and 1 missing
                    // the result is false.
                    if (!bExists) isSetComplete = false;
                }
            }
        }

        return isSetComplete;
    }

    //카드 리스트 정보
    public void Apply(LineupBoxSetInfo setInfo, List<PlayerBase> pList, TeamRecord tRecord, bool bSeason, bool bClickable )
	{
		if (null == dicCardList)
			dicCardList = new Dictionary<int, LineupViewCardItemUI>();

		//오브젝트풀 초기화
		ClearPool();

		if (null == pList)
		{
			Debug.LogError(" [AuctionLineupView] PlayerBase List is exist !! ( null )");
			return;
		}
		
		//카드 및 리스트 설정
		foreach ( PlayerBase pb in pList )
		{
			GameObject cur = goPool.AddChild(uiGrid.gameObject);
            
			if (null != cur)
			{
				var item = cur.GetComponent<LineupViewCardItemUI>();
				
				if (null != item)
				{
                	if (setInfo.isPitcherType)
                    {
                        // Looks up the pitcher's record by matching uID. A null team record or a
                        // null list passes null, which shows as "0.00".
                        LineupView.PitcherInfo info = new LineupView.PitcherInfo(pb, pb.pitcherIndex, null == tRecord || null == tRecord.pitcherRecords ? null : tRecord.pitcherRecords.Find((PitcherRecord rec)=> { return rec.uID == pb.uniqueID; }), setInfo.starterNo);

                        if (null != info) item.Apply(setInfo, info, bSeason, bClickable);
                    }
                    else if ( pb.isPitcher )
					{
						LineupView.BatterInfo info = 
							new LineupView.BatterInfo( pb, pb.batterIndex, null == tRecord || null == tRecord.batterRecords  ? 
								null : tRecord.batterRecords.Find((BatterRecord rec)=> { return rec.uID == pb.uniqueID; }) );
						
						if ( null != info) item.Apply(setInfo, info, bSeason, bClickable);
					}
					else
					{
						LineupView.BatterInfo info = 
							new LineupView.BatterInfo( pb, pb.batterIndex, null == tRecord || null == tRecord.batterRecords ? null : tRecord.batterRecords.Find((BatterRecord rec)=> { return rec.uID == pb.uniqueID; }) );
						
						if ( null != info ) item.Apply(setInfo, info, bSeason, bClickable );
					}
					
					item.SetSelected(setInfo);
					item.onClickCard   = OnClickCard;
                    item.onPressCard = OnPressCard;
                    
					dicCardList.Add(item.uniqueID, item);
					lstPlayers.Add(pb);
				}
			}
			
			uiGrid.Reposition();
		}
		
		uiScrollView.ResetPosition();
	}
	
	//선택
	public void SetSelectActive ( LineupBoxSetInfo setInfo )
	{
		// Re-applies highlighting after setInfo.selPlayers changes, without rebuilding the cells.
		if (null != dicCardList)
		{
			foreach (var item in dicCardList)
			{
				item.Value.SetSelected(setInfo);
			}
		}
	}
	
	//선수 카드 클릭 이벤트
	public void OnClickCard(int uID)
	{
		// Relays a cell's click upward with the same uniqueID.
		if (null != onClickCard)
		{
			onClickCard(uID);
		}	
	}
	
	//선수 카드 길게 누르기
	public void OnPressCard(int uID)
	{
		if (null != onPressCard)
		{
			onPressCard(uID);
		}
	}
}
