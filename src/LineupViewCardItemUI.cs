/*
 * One cell in the lineup card grid. Apply takes an IPlayerInfo and, in a fixed order, fills the
 * slot number and position title, lays out the name decoration, builds the small player card,
 * writes the record and sets the stamina bar. The cell reports clicks upward through onClickCard
 * using the card's uniqueID. After Apply, ApplyRosterCheck can overlay whether the player is
 * already owned. OnPrice and OnBookMark link the cell to the auction's price view and favorites.
 */
using UnityEngine;

public class LineupViewCardItemUI : UIBase
{
	/// <summary>
	/// Receives the small card's uniqueID when a clickable card is clicked.
	/// </summary>
	public dgOnUIEventArg1 onClickCard;
	public dgOnUIEventArg1 onPressCard;

    [SerializeField] UILabel label_LineupPosition;
	[SerializeField] UILabel label_SlotNo;
    [SerializeField] UISprite label_SlotNoBG;
    [SerializeField] UILabel label_Record;
	[SerializeField] UIProgressBar uiStamina;  

	/// <summary>
	/// Parent that SetCard asks UIUtil.GetPrefab for the small card.
	/// </summary>
	[SerializeField] GameObject goCardRoot;     //소형 카드 루트 오브젝트
	[SerializeField] GameObject prefab_Card;    //소형 카드 프리팹

	//마이로스터 비교 정보
	[SerializeField] GameObject	goMyRoster_CheckGroup;	//마이로스터 비교 정보
	[SerializeField] GameObject goMyRoster_Exists;		//마이로스터에 있음 ( On & Off )
	[SerializeField] GameObject goMyRoster_NotExists;	//마이로스터에 없음
	[SerializeField] UISpriteGx sprite_MyFavorite;		//비교버전에서만 사용할 북마크 표기
	[SerializeField] UILabel label_MyRosterBuy;			//구입 텍스트

	//현재 활성화된 카드
	private PlayerCardUI uiCard;
	
	//프로퍼티
	public PlayerBase playerBase
	{
		get
		{
			// Every id accessor returns null or 0 until SetCard has produced a card, so callers
			// can use 0 as "no card".
			return null != uiCard ? uiCard.playerBase : null;
		}
	}
	public int uniqueID
	{
		get
		{
			return null != uiCard ? uiCard.uniqueID : 0;
		}
	}
    public int playerID
    {
        get
        {
            return null != uiCard ? uiCard.playerID : 0;
        }
    }

    //기본 카드 정보
    public void Apply(LineupBoxSetInfo setInfo, LineupView.IPlayerInfo playerInfo, bool bSeason, bool bClickable = true )
	{
		// A null playerInfo leaves the cell exactly as it was before the call.
		if (null != playerInfo)
		{
			// This must run before any roster overlay, because it hides the roster check group.
			SetLineupInfo(setInfo, playerInfo.playerBase);
			SetNameDeco(setInfo, playerInfo.playerBase);
			SetCard(playerInfo.playerBase, bSeason, bClickable);
			SetRecord(playerInfo);
			// The stamina bar is only considered in season mode for a pitcher-type lineup.
			SetStamina(playerInfo, (bSeason && setInfo.isPitcherType));
		}
	}

	//마이로스터 정보
	public void ApplyRosterCheck (bool isOn, bool isExists, bool isFavorite)
	{
		// Call this after Apply, because Apply hides the group again.
		UIUtil.SetActive(goMyRoster_CheckGroup, isOn);
		UIUtil.SetActive(goMyRoster_Exists, isExists);
		UIUtil.SetActive(goMyRoster_NotExists, !isExists);

		UIUtil.SetLabel(label_MyRosterBuy, 925320);

		//북마크 표기
		if ( !isExists ) SetFavorite(isFavorite);
	}

	//북마크
	private void SetFavorite (bool isFavorite)
	{
		// Favorites take table color 13 or 21 depending on Config.isSYVIZO, and non-favorites take
		// color 7.
		UIUtil.SetColor(sprite_MyFavorite, isFavorite ? (Config.isSYVIZO ? ContentsColorTBL.GetColor(13) : ContentsColorTBL.GetColor(21)) : ContentsColorTBL.GetColor(7) );
	}

    //선택했는지 유무
    public void SetSelected(LineupBoxSetInfo setInfo)
    {
        // uiCard is null until SetCard finds a prefab, and then there is nothing to clear or
        // select.
        if (null != uiCard) uiCard.SetSelected(false, Card.SelectType.Dest);

        // uniqueID is 0 when there is no card, so this also stops the next line from touching a
        // null uiCard.
        if (uniqueID <= 0) return;

        // A card is highlighted only if its uniqueID is in the box's selected set.
        uiCard.SetSelected(setInfo.selPlayers.Contains(uniqueID), Card.SelectType.Dest);
    }

    //소형 카드
    private void SetCard(PlayerBase player, bool bSeason, bool bClickable)
	{
		// Whatever the prefab lookup returns becomes the current card, including null.
		uiCard = UIUtil.GetPrefab<SmallCardItem>(goCardRoot, prefab_Card, false);

		if (null != uiCard)
		{
			uiCard.Apply(player);
			// The condition display is shown only in season mode.
			uiCard.SetConditionActive(bSeason ? true : false);

			// When the card is not clickable, onClickUID is left null, so no click reaches
			// OnClickCard through this card.
			if (bClickable) uiCard.onClickUID    = new PlayerCardUI.dgOnClickCard(OnClickCard);
			else			uiCard.onClickUID    = null;
		}
	}
	

	//소형 카드: 기록
	private void SetRecord(LineupView.IPlayerInfo playerInfo)
	{
		UIUtil.SetLabel(label_Record, playerInfo.record);
	}
	
	//소형 카드: 스테미나
	private void SetStamina(LineupView.IPlayerInfo playerInfo, bool bActive )
	{
		// The bar is visible only in the stamina case and only for a pitcher.
		UIUtil.SetActive(uiStamina, bActive && (playerInfo.playerBase.isPitcher) );
		
		// The value is still written when bActive is true but the bar is hidden for a non-pitcher.
		if (null != uiStamina && bActive)
		{
			uiStamina.value = playerInfo.stamina;
		}
	}
	
	
	
	//타이틀(이름, 포지션명)
	private void SetLineupInfo(LineupBoxSetInfo setInfo, PlayerBase player)
	{
		UIUtil.SetActive(goMyRoster_CheckGroup, false);

		if (player.IsPitcher())	
		{
			// Slot numbers are 1-based, so pitcherIndex 0 shows "1". In a batter-type lineup a
			// pitcher shows his batting slot instead.
			if (setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher)	UIUtil.SetLabel(label_SlotNo, (player.pitcherIndex + 1).ToString());
			else											UIUtil.SetLabel(label_SlotNo, (player.batterIndex + 1).ToString());

            // The title always comes from the rotation slot, even in a batter-type lineup.
            UIUtil.SetLabel(label_LineupPosition, GetLineupItemPitcherName(player.pitcherIndex));
		}
		else
		{			
			UIUtil.SetLabel(label_SlotNo, (player.batterIndex + 1).ToString());
            UIUtil.SetLabel(label_LineupPosition, Manage.Utility.GetPositionNameENG(player.batterPosition));
		}
	}

    //선수 이름 꾸밈 설정
    private void SetNameDeco(LineupBoxSetInfo setInfo, PlayerBase player)
    {
        if (player.IsPitcher())
        {
            // Rotation pitchers (index 0 to 4) show the slot badge and move the title 7 units
            // right to make room for it. Other pitchers hide the badge and put the title back at x
            // 0.
            if (player.pitcherIndex < 5)
            {
                UIUtil.SetActive(label_SlotNoBG, true);
                UIUtil.SetActive(label_SlotNo, true);

                if (null != label_LineupPosition) label_LineupPosition.transform.localPosition = Vector3.right * 7 + Vector3.up * 1;
            }
            else
            {
                UIUtil.SetActive(label_SlotNoBG, false);
                UIUtil.SetActive(label_SlotNo, false);

                if (null != label_LineupPosition) label_LineupPosition.transform.localPosition = Vector3.right * 0 + Vector3.up * 1;
            }
        }
        else
        {
            //기존 선수카드에서 출전순 표기가 사라진 관계로.为了消除原有球员卡出选秀的备注。
            if (player.batterIndex < 9)
            {
                UIUtil.SetActive(label_SlotNoBG, true);
                UIUtil.SetActive(label_SlotNo, true);

                if (null != label_LineupPosition) label_LineupPosition.transform.localPosition = Vector3.right * 7 + Vector3.up * 1;
            }
            else
            {
                UIUtil.SetActive(label_SlotNoBG, false);
                UIUtil.SetActive(label_SlotNo, false);

                if (null != label_LineupPosition) label_LineupPosition.transform.localPosition = Vector3.right * 0 + Vector3.up * 1;
            }
        }
    }

	//투수 로테이션 슬롯명 : 라인업 및 출전순서
    public string GetLineupItemPitcherName(int slotIndex)
	{
        // All five rotation slots share one label. Any index that matches no listed member shows
        // "--".
        switch ((PlayerIndex_Pitcher)slotIndex)
		{
			//선발투수
	        case PlayerIndex_Pitcher.Starter_E1:	return Manage.Utility.GetString(900026);
	        case PlayerIndex_Pitcher.Starter_E2:	return Manage.Utility.GetString(900026);
			case PlayerIndex_Pitcher.Starter_E3:	return Manage.Utility.GetString(900026);
			case PlayerIndex_Pitcher.Starter_E4:	return Manage.Utility.GetString(900026);
			case PlayerIndex_Pitcher.Starter_E5:	return Manage.Utility.GetString(900026);

			//특수보직
			case PlayerIndex_Pitcher.SetUp:			return Manage.Utility.GetString(900034);
			case PlayerIndex_Pitcher.Closer:		return Manage.Utility.GetString(900035);
			case PlayerIndex_Pitcher.Middler_E1:	return Manage.Utility.GetString(900036);
			case PlayerIndex_Pitcher.Middler_E2:	return Manage.Utility.GetString(900037);
			case PlayerIndex_Pitcher.Middler_E3:	return Manage.Utility.GetString(900038);
			case PlayerIndex_Pitcher.Soalser:		return Manage.Utility.GetString(900028);
            default:                                return "--";
        }
	}
	

	//현재 선택한 카드 클릭 부분에서 이전 클릭 가져오기
	private void OnClickCard(int uID)
	{
		// Forwards the card's uniqueID only when a listener is set.
		if (null != onClickCard)
        {
            onClickCard(uID);
        }
	}
	
	//카드 상세보기
	private void OnPressCard(int uID)
	{
		if (null != onPressCard)
		{
			onPressCard(uID);
		}
	}

	public void OnPrice()
	{
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
		// Uses playerID, which is 0 when no card is shown.
		Auction.App.Utility.OnAuctonMove(playerID);
	}

	public void OnBookMark()
	{
		// The limit check runs only for a player who is not yet a favorite, so removing a bookmark
		// is always allowed.
		if ( !Auction.App.Utility.IsFavorite(playerID) && Singleton<AuctionManager>.Inst.IsFavoriteCountMax() )
		{ 
			MessageUI.Active(933081);
			return;
		}

		// The returned bool is taken as the new bookmark state and decides the color below.
		bool bFavorite = Auction.App.Utility.ApplyFavoritePlayer(playerID);

		SetFavorite(bFavorite);
	}
}
