/*
 * Drives one roster card slot in team management. Apply builds the card, routes its click and
 * press to public delegates, and resets the blind and buttons. Adjust refreshes the card and
 * recomputes the blind from the current swap selection in SetInfo. Here "blind" means the collider
 * and a cover sprite are switched on. SetSelected marks the card as source or destination and
 * shows the change buttons. The position button is enabled only if IsPositionButtonEnable finds
 * that the positions of both players fit each other.
 */
using UnityEngine;
public class TeamManageCardItem : UIBase
{
    [SerializeField] private UILabel label_LineupPosition; //  선수 타입
    [SerializeField] private UILabel label_SlotNo; // 로스터 슬롯 번호

	/// <summary>
	/// Null until Apply or Adjust runs with a non-null player. The properties below return null or
	/// 0 for such an empty slot.
	/// </summary>
	private PlayerCardUI uiCard;

    [SerializeField] private UISprite label_SlotNoBG; // 로스터 슬롯 번호의 배경

    [SerializeField] private UIButton button_PlayerChange;
    [SerializeField] private UIButton button_PositionChange;
    [SerializeField] private GameObject goCardRoot;
    [SerializeField] private GameObject prefab_Card;
    [SerializeField] private UIWidget uiWidget;
    [SerializeField] private BoxCollider boxCollider;
    [SerializeField] private UISprite sprite_BlindBG;

    [SerializeField] TeamManage.Roster.SelectCardType selType;

    public dgOnUIEventArg1 onClickCard;
    public dgOnUIEventArg1 onPressCard;
	public dgOnUIEvent onPlayerChangeEvent;
    public dgOnUIEvent onPositionChangeEvent;

	public PlayerBase playerBase { get { return ( null != uiCard ) ? uiCard.playerBase : null; } }
	public int uniqueID { get { return ( null != uiCard ) ? uiCard.uniqueID : 0; } }

    /// <summary>
    /// Reads the collider state that SetBlinded(bool) writes, so an enabled collider means blinded.
    /// A slot with no collider always reports false.
    /// </summary>
    public bool isBlind { get { return (null != boxCollider) ? boxCollider.enabled : false; } }

	// 새로 생성
    public void Apply( TeamManage.SetInfo setInfo, PlayerBase player )
	{
        // A null player leaves the slot untouched. Otherwise the card is set up fresh, blind is
        // cleared, and both change buttons are hidden until SetSelected shows them.
        if(player != null)
		{
            uiCard = UIUtil.GetPrefab<PlayerCardUI>( goCardRoot, prefab_Card );
            uiCard.Apply( player );
            // Card events go through this item's own handlers, so delegates attached after Apply
            // still receive them.
            uiCard.onClickUID = OnClickCard;
            uiCard.onPressEvent = OnPressCard;

            SetLineupInfo( setInfo, player );
            SetNameDeco( player );
            SetBlinded( false );

            UIUtil.SetActive( button_PlayerChange, false );
            UIUtil.SetActive( button_PositionChange, false );
            SetStaticUI();
		}
	}

	// uniqueID 동일한 경우 정보만 갱신
    public void Adjust( TeamManage.SetInfo setInfo, PlayerBase player )
    {
        // Unlike Apply, this does not rewire callbacks or hide buttons. The blind state is derived
        // from setInfo instead of being cleared.
        if(player != null)
		{
            uiCard = UIUtil.GetPrefab<PlayerCardUI>( goCardRoot, prefab_Card );
            uiCard.Adjust( player );

            SetLineupInfo( setInfo, player );
            SetNameDeco( player );
            SetBlinded( setInfo, player );
        }            
    }

    // 블라인드 처리
    void SetBlinded( TeamManage.SetInfo setInfo, PlayerBase player )
    {
        // Stays false unless one of the rules below sets it.
        bool bBlind = false;

        // 소스 또는 대상 선수는 blind를 처리하지않는다 (선수가 있어도 비워짐)
        if (setInfo.srcUID != player.uniqueID && setInfo.destUID != player.uniqueID && player != null)
        {
            // The selected player is found by uID. If the lookup returns null, the card is not
            // blinded. The destination branch is checked first, so the source rules only apply
            // when isDestBlind is false.
            PlayerBase selPlayer = null;

            // 대상 선수
            if (setInfo.isDestBlind)
            {
                selPlayer = CardManager.Inst.FindCard(setInfo.destUID);

                if (selPlayer != null)
                {
                    // 투수
                    if (setInfo.isPitcherType)
                    {
                        // 대상 선수에 해당 포지션이 없는경우
                        if(player.GetPositionStat(selPlayer.pitcherPosition) <= 0)
                        {
                            // Blinded when this card's player has a stat of 0 or less at the
                            // selected player's pitcherPosition.
                            bBlind = true;
                        }
                    }
                    else // 타자
                    {
                        // For batters, the rules depend on which list this card belongs to
                        // (selType, set in the inspector).
                        switch(selType)
                        {
                            // 선발(원래)
                            case TeamManage.Roster.SelectCardType.Lineup:
                                // With a pitcher selected, only cards whose batterPosition is Max
                                // stay open.
                                if(selPlayer.isPitcher)
                                {                                   
                                    // 투수와 타자는 타선 변경 불가
                                    if (player.batterPosition != PlayerPosition.Max)
                                    {
                                        bBlind = true;
                                    }
                                }
                                else
                                {
                                    // 타자
                                    if (selPlayer.batterPosition == PlayerPosition.Max)
                                    {
                                        // 소스 선수(내)가 타자가 아닌데 타자와 교체시도한 경우 블라인드 처리
                                        if( player.batterPosition != PlayerPosition.Max && selPlayer.GetPositionStat(player.batterPosition) <= 0 && player.batterPosition != PlayerPosition.Reserve && player.batterPosition != PlayerPosition.Max )
                                        {
                                            bBlind = true;
                                        }
                                    }
                                    else
                                    {
                                        // 내 타자 포지션이 없는 경우
                                        if (player.batterPosition == PlayerPosition.Max)
                                        {
                                            // 상대 포지션이 내게 없으면 블라인드 처리 (비주전 제외)
                                            if(selPlayer.batterPosition != PlayerPosition.Reserve && player.GetPositionStat(selPlayer.batterPosition) <= 0 && selPlayer.batterPosition != PlayerPosition.Max)
                                            {
                                                bBlind = true;
                                            }
                                        }
                                    }
                                }
                                break;

                            // 보유
                            case TeamManage.Roster.SelectCardType.Inven:
                                // From the inventory list, selecting a pitcher blinds every card
                                // that reaches this branch. Otherwise a card is blinded when it
                                // lacks a stat for the selected player's real position.
                                if(selPlayer.isPitcher)
                                {
                                    bBlind = true;
                                }
                                else if(selPlayer.batterPosition != PlayerPosition.Reserve && player.GetPositionStat(selPlayer.batterPosition) <= 0 && selPlayer.batterPosition != PlayerPosition.Max)
                                {
                                    // 내 포지션이랑 상대 포지션이랑 맞지않으면 블라인드처리
                                    bBlind = true;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            else if(setInfo.isSrcBlind) // 가운데 선수
            {
                // The direction is reversed from the destination branch. Here the selected source
                // player is tested against this card's position.
                selPlayer = CardManager.Inst.FindCard(setInfo.srcUID);

                if (selPlayer != null)
                {
                    switch (selType)
                    {
                        case TeamManage.Roster.SelectCardType.Lineup:
                            if(setInfo.isPitcherType)
                            {
                                // 비주전과 텐션 변경 시 - 투수 판단
                                if (selPlayer.GetPositionStat(player.pitcherPosition ) <= 0)
                                {
                                    bBlind = true;
                                }
                            }
                            else
                            {
                                // 비주전은 제외
                                if (player.batterPosition != PlayerPosition.Max && player.batterPosition != PlayerPosition.Reserve)
                                {
                                    if (selPlayer.GetPositionStat(player.batterPosition) <= 0)
                                    {
                                        bBlind = true;
                                    }
                                }
                            }
                            break;

                        case TeamManage.Roster.SelectCardType.Inven:
                            // 보유 카드에서의 선택은 하나기 때문에 여기 걸리지않음
                            break;
                        default:
                            break;
                    }
                }
            }            
        }

        // Every path ends here, so a card blinded by an earlier selection is cleared when no rule
        // applies now.
        SetBlinded( bBlind );
    }

    /// <summary>
    /// Sets the visual cover and the collider together. The collider's enabled state is what
    /// isBlind reads back.
    /// </summary>
    void SetBlinded( bool bBlind )
    {
        if(null != boxCollider)
        {
            boxCollider.enabled = bBlind;
        }
        UIUtil.SetActive( sprite_BlindBG, bBlind );
    }

    // SELECTED 상태 갱신
    public void SetSelected( TeamManage.SetInfo setInfo )
    {
        // Selection and buttons are cleared first, so only the current source and destination
        // cards end up showing them.
        if (null != uiCard)
        {
            uiCard.SetSelected( false );
        }

        UIUtil.SetActive( button_PlayerChange, false );
        UIUtil.SetActive( button_PositionChange, false );

        // An empty slot (uniqueID 0) stops after clearing.
        if (uniqueID <= 0)
        {
            return;
        }

		// Both checks run. If the same uID is both destination and source, the source state is
		// applied last and wins.
		if (uniqueID == setInfo.destUID)
		{
			uiCard.SetSelected( true, Card.SelectType.Dest );

            UIUtil.SetActive( button_PlayerChange, setInfo.isDestChange );
            UIUtil.SetActive( button_PositionChange, setInfo.isDestChange && IsPositionButtonActive( setInfo ) );
            // The enable state is computed even while the button is hidden. The button is shown
            // only for batters in the first nine lineup slots.
            UIUtil.SetButtonEnable( button_PositionChange, IsPositionButtonEnable( setInfo ) );
		}

        if (uniqueID ==  setInfo.srcUID)
		{
			uiCard.SetSelected( true, Card.SelectType.Src );

            // The player-change button follows the source's isSrcChange flag. The position button
            // also needs IsPositionButtonActive.
            UIUtil.SetActive( button_PlayerChange, setInfo.isSrcChange );
            UIUtil.SetActive( button_PositionChange, setInfo.isSrcChange && IsPositionButtonActive( setInfo ) );
            UIUtil.SetButtonEnable( button_PositionChange, IsPositionButtonEnable( setInfo ) );
		}
    }

    /// <summary>
    /// Forwards to the card only. Unlike the SetInfo overload, this leaves the buttons as they are.
    /// </summary>
    public void SetSelected( bool bSelect, Card.SelectType type ) { if (null != uiCard) uiCard.SetSelected( bSelect, type ); }

    public void OnClickPlayerChange()
    {
        // Raises the event only when a listener is attached. Otherwise the click does nothing.
        if(onPlayerChangeEvent != null)
        {
            onPlayerChangeEvent();
        }
    }

    public void OnClickPositionChange()
    {
        if(onPositionChangeEvent != null)
        {
            onPositionChangeEvent();
        }
    }

    /// <summary>
    /// Clears the highlight and hides both buttons, but leaves the blind state untouched.
    /// </summary>
    public void ResetCardUI()
    {
        UIUtil.SetActive( button_PlayerChange, false );
        UIUtil.SetActive( button_PositionChange, false );

        if (null != uiCard)
        {
            uiCard.SetSelected( false );
        }
    }

    //===========
    // static UI
    //===========
    void SetStaticUI()
	{
        // Sets the button labels by text ID. Only Apply calls this.
        UIUtil.SetButton( button_PlayerChange, true, 925207 );
        UIUtil.SetButton( button_PositionChange, true, 925208 );
	}

    //===========
    // func
    //===========
    bool IsPositionButtonActive( TeamManage.SetInfo setInfo )
    {
        // 선발[1~9] 선수의 카드 선택된 경우만 position change 버튼 활성화
        if( setInfo.lineupType == TeamManage.Roster.LineupType.Batter && setInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup )
        {
            // batterIndex is 0-based. For example, index 8 (slot 9) returns true and index 9
            // returns false. Callers reach this only with uniqueID above 0, so uiCard is set.
            if(uiCard.playerBase.batterIndex < 9)
            {
                return true;
            }
        }
        return false;
    }

    // 포지션 변경가능?
    bool IsPositionButtonEnable( TeamManage.SetInfo setInfo )
	{
        // The destination card's own position button is always disabled. For a batter lineup
        // opened from the lineup list, the positions of both players must fit in both directions.
        if(setInfo.destPlayer != null)
		{
			if (uiCard.uniqueID == setInfo.destUID)
			{
                return false;
            }


			if( setInfo.lineupType == TeamManage.Roster.LineupType.Batter && setInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup )
			{
                if (IsSatisfyPosition( uiCard.playerBase, setInfo.destPlayer ) == false)
                {
                    return false;
                }

                if (IsSatisfyPosition( setInfo.destPlayer, uiCard.playerBase ) == false)
                {
                    return false;
                }
            }
        }

        // A pitcher as source always disables the button. With neither a source nor a destination
        // player, the method returns true.
        if(setInfo.srcPlayer != null)
        {
            if(setInfo.srcPlayer.isPitcher)
            {
                return false;
            }

			if( setInfo.lineupType == TeamManage.Roster.LineupType.Batter && setInfo.srcSelType == TeamManage.Roster.SelectCardType.Lineup )
			{
                if (IsSatisfyPosition( uiCard.playerBase, setInfo.srcPlayer ) == false)
                {
                    return false;
                }
                
				if (IsSatisfyPosition( setInfo.srcPlayer, uiCard.playerBase ) == false)
				{
                    return false;
                }
            }
        }

        return true;
    }

    // 메인 선수가 스왑 선수의 포지션 조건을 만족하는가
    bool IsSatisfyPosition( PlayerBase main/*내*/, PlayerBase swap )
	{
        // 투수와 교체 불가능
        if(main.batterPosition == PlayerPosition.Max)
        {
            // A player with no batter position (Max) on either side can never be swapped.
            return false;
        }
        if(swap.batterPosition == PlayerPosition.Max)
        {
            return false;
        }

		// 비주전과는 항상 교체 가능
		if (swap.batterPosition != PlayerPosition.Reserve &&
			main.batterPosition != PlayerPosition.Reserve)
		{
            // When both players hold real positions, each must have a stat above 0 at the other's
            // position. The block below checks the reverse direction under the same condition.
            if(swap.GetPositionStat( main.batterPosition ) <= 0)
            {
                return false;
            }
		}

		if (swap.batterPosition != PlayerPosition.Reserve &&
			main.batterPosition != PlayerPosition.Reserve)
		{
			if (main.GetPositionStat( swap.batterPosition ) <= 0)
			{
                return false;
            }
        }

        // 비주전일 때
		if (main.batterPosition == PlayerPosition.Reserve &&
			swap.batterPosition != PlayerPosition.Reserve)
		{
            // A Reserve main against a real position: main needs a stat above 0 at the swap's
            // position.
            if(main.GetPositionStat( swap.batterPosition ) <= 0)
            {
                return false;
            }
        }

		// A Reserve swap against a real position: swap needs a stat above 0 at main's position.
		// Two Reserve players fall through to true.
		if (swap.batterPosition == PlayerPosition.Reserve &&
			main.batterPosition != PlayerPosition.Reserve)
		{
            if(swap.GetPositionStat( main.batterPosition ) <= 0)
            {
                return false;
            }
        }

        return true;
    }

    void SetLineupInfo( TeamManage.SetInfo setInfo, PlayerBase player )
    {
        // Indexes are 0-based and shown 1-based, so pitcherIndex 0 shows "1". In the pitcher
        // lineup the pitcher's slot number comes from pitcherIndex, and elsewhere from
        // batterIndex. The position label always uses pitcherIndex.
        if (player.IsPitcher() == true)
        {
            // 투수/텐션 타입 에 따라 투수로테이션/투수타입 표시변경 필요 / 070627
            if (setInfo.lineupType == TeamManage.Roster.LineupType.Pitcher)
            {
                UIUtil.SetLabel( label_SlotNo, (player.pitcherIndex+1).ToString() );
            }
            else
            {
                UIUtil.SetLabel( label_SlotNo, (player.batterIndex+1).ToString() );
            }

            UIUtil.SetLabel( label_LineupPosition, TeamManage.Utility.GetLineupItemPitcherName( player.pitcherIndex ) );
        }
        else
        {
            UIUtil.SetLabel( label_SlotNo, (player.batterIndex+1).ToString() );
            UIUtil.SetLabel( label_LineupPosition, TeamManage.Utility.GetLineupItemBatterPositionName( player.batterPosition ) );
        }
    }

    // 1 ~ 5번 선수는 이름에 번호 넣지 않고, 배경 이미지만 출력
    void SetNameDeco( PlayerBase player )
    {
        if(player.IsPitcher())
        {
            // The first five rotation spots (indexes 0 to 4) show the slot number and background,
            // with the position label shifted 7 units right. Other spots hide both and put the
            // label back at x 0.
            if(player.pitcherIndex < 5)
            {
                UIUtil.SetActive( label_SlotNoBG, true );
                UIUtil.SetActive( label_SlotNo, true );

                if (null != label_LineupPosition)
                {
                    label_LineupPosition.transform.localPosition = new Vector3( 7, 1, 0 );
                }
            }
            else
            {
                UIUtil.SetActive( label_SlotNoBG, false );
                UIUtil.SetActive( label_SlotNo, false );

                if (null != label_LineupPosition)
                {
                    label_LineupPosition.transform.localPosition = new Vector3( 0, 1, 0 );
                }
            }
        }
        else
        {
            // The same rule applies to batters for the first nine batting slots (indexes 0 to 8).
            if(player.batterIndex < 9)
            {
                UIUtil.SetActive( label_SlotNoBG, true );
                UIUtil.SetActive( label_SlotNo, true );

                if (null != label_LineupPosition)
                {
                    label_LineupPosition.transform.localPosition = new Vector3( 7, 1, 0 );
                }
            }
            else
            {
                UIUtil.SetActive( label_SlotNoBG, false );
                UIUtil.SetActive( label_SlotNo, false );

                if (null != label_LineupPosition)
                {
                    label_LineupPosition.transform.localPosition = new Vector3( 0, 1, 0 );
                }
            }
        }
    }

    void OnClickCard( int uID )
    {
        // Passes the card's uID on to onClickCard when a listener is attached. Otherwise the click
        // is dropped.
        if(onClickCard != null)
        {
            onClickCard( uID );
        }
    }

    void OnPressCard( int uID )
    {
        if (onPressCard != null)
        {
            onPressCard( uID );
        }
    }
}
