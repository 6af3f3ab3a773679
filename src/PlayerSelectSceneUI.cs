/*
 * Two-page picker for the team's starting pitcher and batter. Apply fills the fixed pitcher and
 * batter card slots and opens the pitcher page; OnNext and OnBack move between the pages or pass
 * control to the onnext and onback callbacks. Clicking a card, or switching pages, goes through
 * OnClickPlayerCard. It highlights the matching card, stores the ID as PitcherPlayer or
 * BatterPlayer in TeamCreateManager depending on the page, and refreshes the stat and info panels.
 * The chosen IDs live in TeamCreateManager, so they survive page switches and are shown again when
 * a page reopens.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSelectSceneUI : UIBase {
	enum State {
		Pitcher,
		Batter
	}

	[SerializeField]	private Unit.StringUIs			stringUIs;

	[SerializeField]	private GameObject				goPitcherGroup;
	[SerializeField]	private GameObject				goBatterGroup;

	[SerializeField]	private PlayerSelectCardItemUI[]pitcherCardList;
	[SerializeField]	private PlayerSelectCardItemUI[]batterCardList;

	[SerializeField]	private Unit.PlayerBaseUI		uiPlayerBase;		// 선수 정보
	[SerializeField]	private Unit.PlayerStatUI		uiPlayerStat;		
	[SerializeField]	private PlayerBuffStatUI		uiPlayerbuff;

	[SerializeField]	private GameObject				explain;

	/// <summary>
	/// The page currently shown; it decides which TeamCreateManager field a click writes to.
	/// </summary>
	State		state;

    /// <summary>
    /// Set by OnClickPlayerCard from TeamCreateManager.FindPlayerCard and read by SetBaseStat.
    /// </summary>
    PlayerBase SelectPlayer=null;


    public System.Action	onback;
	public System.Action	onnext;

	public override void Init() {
		base.Init();

		// 정적으로 들어가는 UI 정보 세팅
		Unit.StringUIs.SetLabel(stringUIs, 0, 920013);
		Unit.StringUIs.SetLabel(stringUIs, 1, 920026);
		Unit.StringUIs.SetLabel(stringUIs, 2, 920029);
		Unit.StringUIs.SetLabel(stringUIs, 3, 920027);
		Unit.StringUIs.SetLabel(stringUIs, 4, 920028);

		SetStaticUI();

		// Every card slot reports clicks to the same handler, whichever page it sits on.
		foreach ( PlayerSelectCardItemUI card in pitcherCardList )
		{
			card.onClickPreviewCard = OnClickPlayerCard;
		}
		foreach ( PlayerSelectCardItemUI card in batterCardList )
		{
			card.onClickPreviewCard = OnClickPlayerCard;
		}
	}

	/// <summary>
	/// A back or close request acts like the back button, so on the batter page it returns to the
	/// pitcher page instead of leaving.
	/// </summary>
	public override bool Shuts() {
		OnBack();

		return true;
	}

	public override void Clear() {
		base.Clear();
	}

	void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_Bench", 700021);
	}

	public void Apply(List<PlayerBase> BatterList, List<PlayerBase> PitcherList) {
		// 팀 선수 카드들 세팅
		SetLineupPlayerData(BatterList, PitcherList);

        SetState(State.Pitcher);
	}

	public void OnNext()
    {
		AppSound.PlayUISound(UIEffectSound.Ok);

		// On the pitcher page a missing pitcher blocks the move. A missing batter only shows
		// message 920024 and the page still switches to the batter page.
		if ( state == State.Pitcher )
        {
            if (TeamCreateManager.Inst.PitcherPlayer == -1)
            {
				MessageUI.Active(920022);
				return;
			}
			else if (TeamCreateManager.Inst.BatterPlayer == -1)
            {
				MessageUI.Active(920024);
			}

            SetState(State.Batter);
		}
		else
        {
			if (TeamCreateManager.Inst.BatterPlayer == -1)
            {
				MessageUI.Active(920024);
				return;
			}

			// Called without a null check, so it must be assigned before the batter page can be
			// confirmed.
			onnext();
		}
	}
	public void OnBack()
    {
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (state == State.Batter)
        {
            SetState(State.Pitcher);
		}
        else
        {
			// Leaving from the pitcher page hands control to the owner; onback must be assigned.
			onback();
		}
	}

	void SetState(State _state)
	{
		state	= _state;

		goPitcherGroup.SetActive(state == State.Pitcher? true: false);
		goBatterGroup.SetActive(state == State.Pitcher? false: true);

        // Replaying the stored ID restores the highlight and info panel for this page. It also
        // writes the same ID back to the manager field.
        if (state == State.Batter)
        {
            OnClickPlayerCard(TeamCreateManager.Inst.BatterPlayer);
        }

        if (state == State.Pitcher)
        {
            OnClickPlayerCard(TeamCreateManager.Inst.PitcherPlayer);
        }

		// Labels 5 and 6 hold the page-specific texts.
		if ( state == State.Pitcher ) {
			Unit.StringUIs.SetLabel(stringUIs, 5, 920022);
			Unit.StringUIs.SetLabel(stringUIs, 6, 920023);
		}
		else {
			Unit.StringUIs.SetLabel(stringUIs, 5, 920024);
			Unit.StringUIs.SetLabel(stringUIs, 6, 920025);
		}
	}

    private void SetPlayerInfo()
    {
		// The player panel and the explanation object are mutually exclusive: the panel shows once
		// this page has a chosen ID (not -1), and the explanation shows until then.
		if (state == State.Pitcher)
        {
			uiPlayerBase.SetActive(TeamCreateManager.Inst.PitcherPlayer == -1 ? false : true);
			explain.SetActive(TeamCreateManager.Inst.PitcherPlayer == -1 ? true : false);
		}
        else
        {
			uiPlayerBase.SetActive(TeamCreateManager.Inst.BatterPlayer == -1 ? false : true);
			explain.SetActive(TeamCreateManager.Inst.BatterPlayer == -1 ? true : false);
		}
	}

	void SetLineupPlayerData(List<PlayerBase> batterList, List<PlayerBase> pitcherList)
	{
		// 투수 카드 세팅
		if (pitcherList != null)
		{
			// One pitcher entry per slot by index, so pitcherList must have at least as many
			// entries as pitcherCardList or the indexer throws.
			for (int i = 0; i < pitcherCardList.Length; ++i)
			{
				pitcherCardList[i].Apply(pitcherList[i]);
			}
		}

		// 야수 카드 세팅
		if (batterList != null)
		{
			// Used only for teamLeague, which decides where the DH card goes.
			TeamGroupData	teamData	= TeamGroupTBL.GetData(TeamCreateManager.Inst.teamNo);

			// Each slot takes the first batter whose batterPosition matches. When no batter
			// matches, the card's Apply receives null and the slot stays without a card.
			batterCardList[0].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.LF));//왼쪽 펜스
			batterCardList[1].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.CF));//센터 펜스
			batterCardList[2].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.RF));//오른쪽 펜스
			batterCardList[3].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.TB));//3루
			batterCardList[4].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.SS));//유격수
			batterCardList[5].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.SB));//2루
			batterCardList[6].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.FB));//1루
			batterCardList[8].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.C));//포수

			// Bench slots 9 to 13 match players with position Max and the same batterIndex. For
			// example, slot 11 takes the Max player whose batterIndex is 11.
			batterCardList[9].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.Max, 9));//벤치선수
			batterCardList[10].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.Max, 10));
			batterCardList[11].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.Max, 11));
			batterCardList[12].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.Max, 12));
			batterCardList[13].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.Max, 13));

			// In league 1 the DH is shown in slot 7 and slot 14 is hidden; in any other league
			// slot 7 is hidden and the DH goes to slot 14.
			if ( teamData.teamLeague == 1 )
			{
				batterCardList[7].gameObject.SetActive(true);
				batterCardList[7].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.DH));	// DH

				batterCardList[14].gameObject.SetActive(false);
			}
			else
			{
				batterCardList[7].gameObject.SetActive(false);

				batterCardList[14].gameObject.SetActive(true);
				batterCardList[14].Apply(GetBatterInfoByPosition(batterList, PlayerPosition.DH));	// DH
			}
		}
	}
	public void OnClickPlayerCard(int nPlayerID)
	{
		// 카드 'UI' 선택 처리
		foreach ( PlayerSelectCardItemUI itemUI in pitcherCardList )
		{
            // A pitcher slot with no card reports uniqueID 0 and its SetSelected does nothing, so
            // it needs no skip.
            itemUI.SetSelected(itemUI.uniqueID == nPlayerID);
		}
		foreach ( PlayerSelectCardItemUI itemUI in batterCardList )
		{
			// Batter slots left empty by an unmatched position are skipped.
			if ( null == itemUI.GetCardUI() )
			{
				continue;
			}
			itemUI.SetSelected(itemUI.uniqueID == nPlayerID);
		}

		// 클릭된 해당 카드의 플레이어 정보
		SelectPlayer = TeamCreateManager.Inst.FindPlayerCard(nPlayerID);
		// When the lookup finds no player, the stored pitcher or batter ID is left unchanged, but
		// the panels below are still refreshed for a null SelectPlayer.
		if (SelectPlayer != null)
        {
			uiPlayerBase.Apply(SelectPlayer);

            if (state == State.Batter)
            {
                TeamCreateManager.Inst.BatterPlayer = nPlayerID;
            }
			else
            {
                TeamCreateManager.Inst.PitcherPlayer = nPlayerID;
            }
		}

		SetBaseStat();
        SetPlayerInfo();
    }

    private void SetBaseStat()
    {

        // Sets slots 0 to 6 of the stat panel to the seven stats for the current page.
        for (int i = 0; i < 2; ++i)
        {
			int nIndex = 0;
            if (state == State.Pitcher)
            {
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.P_Control);
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.P_Movement);
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.P_Power);
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.P_Speed);
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.P_Stamina);
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.P_Spirits);
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.P_Recovery);
            }
            else
            {
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.B_LContact);
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.B_RContact);
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.B_Power);
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.B_Eye);
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.B_Speed);
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.B_Defense);
                uiPlayerStat.SetType(nIndex++, UnitEnum.PlayerStat.B_Throw);
            }
        }

        if (null != SelectPlayer)
        {
			// 팀 신규 육성선수의 경우 회전계와 완화회전만 특성 적용하여 팀 생성시에만 가상의 선수 스탯을 조회하도록 한다
			SelectPlayer.playerEnchant = TeamCreatePlayerEnchantTBL.GetDataList()[0].basicEnchant;

			// The temporary player has the same playerID but carries coreEnchant; only its
			// enchantStatus is used, as the bonus shown next to SelectPlayer.
			PlayerBase		virtualplayer		= new PlayerBase(0, SelectPlayer.playerID);

			virtualplayer.playerEnchant			= TeamCreatePlayerEnchantTBL.GetDataList()[0].coreEnchant;
			uiPlayerbuff.SetAddStat(SelectPlayer, virtualplayer.enchantStatus);

        }
        else
        {
            uiPlayerbuff.SetAddStat(SelectPlayer);
        }

        uiPlayerStat.Apply(SelectPlayer);
    }

    /// <summary>
    /// Returns the first non-null player with the given batterPosition. When nSubIndex is 0 or
    /// more, that player's batterIndex must also equal it. Returns null when nothing matches.
    /// </summary>
    private PlayerBase GetBatterInfoByPosition(List<PlayerBase> list, PlayerPosition posType, int nSubIndex = -1 )
	{
		for ( int i = 0; i < list.Count; ++i )
		{
			PlayerBase		player	= list[i];
			
			if ( null == player)
				continue;

			if ( player.batterPosition == posType )
			{
				if ( nSubIndex < 0 )
					return player;

				if ( player.batterIndex == nSubIndex )
				  	return player;
			}
		}

		return null;
	}
}
