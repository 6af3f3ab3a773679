/*
 * Holds the user's owned player cards in a PlayerBaseList, together with an inventory count. Card
 * operations are forwarded to that list. The many Get methods differ only in which PlayerBaseList
 * predicate they pass, sometimes with a roster number and a flag that chooses cards inside or
 * outside that roster. Initialize must run with a positive count before isValid reports true.
 */
using UnityEngine;
using System.Collections.Generic;

// 캐릭 카드보유 정보
public class UserCardInfo
{
	/// <summary>
	/// 200 is the list's constructor argument; the inventory limit is kept separately in
	/// invenCount.
	/// </summary>
	private PlayerBaseList lstCards = new PlayerBaseList(200);
	public PlayerBaseList cards { get { return (lstCards); } }
	public int cardCount { get { return (cards.cardCount); } }

    // 인벤 카운트
    public int invenCount { get; private set; }

    // 유효함
	public bool isValid { get { return (0 < invenCount ? true : false); } }

	//---------------------------------------------------------------
	// 데이터를 설정한다.
	//---------------------------------------------------------------
	public bool Initialize(int invenCount = 100)
	{
        // Clears any earlier cards before setting the count, and returns false for a count of 0 or
        // less.
        cards.Cleanup();
        this.invenCount = invenCount;
        return (isValid);
    }

	// 데이터 해제
	public void Destroy()
	{
        cards.Cleanup();
        // Zeroing invenCount makes isValid false until Initialize or ResetInvenCount sets a
        // positive count.
        invenCount = 0;
    }

    // 인벤 카운트 리셋
    public void ResetInvenCount(int count)
    {
        // Logs the old and new values, for example 100 > 120. Nothing here checks the new count
        // against cardCount.
        Debug.LogFormat("[CARD] inven count reset! ({0} > {1})", invenCount, count);
        invenCount = count;
	}

	// 카드 추가
	public bool AddCard(PlayerBase player)
	{
		return (cards.AddCard(player));
	}

	// 카드 생성
	public PlayerBase BuildCard(int uniqueID, int playerID, int enchant, byte breakValue)
	{
		return (cards.BuildCard(uniqueID, playerID, enchant, breakValue));
	}

	// 카드 삭제
	public PlayerBase RemoveCard(int uniqueID)
	{
		return (cards.RemoveCard(uniqueID));
	}

	// 카드 찾기
	public PlayerBase FindCard(int uniqueID)
	{
		return (cards.FindCard(uniqueID));
	}

	// 카드 찾기
	public PlayerBase FindCard2CardID(int playerID)
	{
		return (cards.FindCard2CardID(playerID));
	}

	//---------------------------------------------------------------
	// 선수의 종합리스트
	public List<PlayerBase> GetPlayers()
	{
		// The all, usable, rostered and non-rostered groups only swap the static predicate handed
		// to GetPlayers.
		return (cards.GetPlayers(PlayerBaseList.IsPlayer));
	}
	public List<PlayerBase> GetBatters()
	{
		return (cards.GetPlayers(PlayerBaseList.IsBatter));
	}
	public List<PlayerBase> GetPitchers()
	{
		return (cards.GetPlayers(PlayerBaseList.IsPitcher));
	}
	//---------------------------------------------------------------
	public List<PlayerBase> GetUsablePlayers()
	{
		return (cards.GetPlayers(PlayerBaseList.IsUsablePlayer));
	}
	public List<PlayerBase> GetUsableBatters()
	{
		return (cards.GetPlayers(PlayerBaseList.IsUsableBatter));
	}
	public List<PlayerBase> GetUsablePitchers()
	{
		return (cards.GetPlayers(PlayerBaseList.IsUsablePitcher));
	}
	//---------------------------------------------------------------
	// 로스터된 리스트
	//---------------------------------------------------------------
	public List<PlayerBase> GetRosterPlayers()
	{
		return (cards.GetPlayers(PlayerBaseList.IsRosterPlayer));
	}
	public List<PlayerBase> GetRosterBatters()
	{
		return (cards.GetPlayers(PlayerBaseList.IsRosterBatter));
	}
	public List<PlayerBase> GetRosterPitchers()
	{
		return (cards.GetPlayers(PlayerBaseList.IsRosterPitcher));
	}
	//---------------------------------------------------------------
	// 로스터되지 않은 리스트
	//---------------------------------------------------------------
	public List<PlayerBase> GetNonRosterPlayers()
	{
		return (cards.GetPlayers(PlayerBaseList.IsNonRostetPlayer));
	}
	public List<PlayerBase> GetNonRosterBatters()
	{
		return (cards.GetPlayers(PlayerBaseList.IsNonRostetBatter));
	}
	public List<PlayerBase> GetNonRosterPitchers()
	{
		return (cards.GetPlayers(PlayerBaseList.IsNonRostetPitcher));
	}

	//---------------------------------------------------------------
	// 로스터 번호에 해당하는 리스트
	//---------------------------------------------------------------
	public List<PlayerBase> GetRosterPlayers(int roster)
	{
		// These overloads pass the plain player, batter or pitcher predicate with the roster
		// number and true. The NonRoster overloads below pass false for the same roster number.
		return (cards.GetPlayers(PlayerBaseList.IsPlayer, roster, true));
	}
	public List<PlayerBase> GetRosterBatters(int roster)
	{
		return (cards.GetPlayers(PlayerBaseList.IsBatter, roster, true));
	}
	public List<PlayerBase> GetRosterPitchers(int roster)
	{
		return (cards.GetPlayers(PlayerBaseList.IsPitcher, roster, true));
	}
	//---------------------------------------------------------------
	public List<PlayerBase> GetNonRosterPlayers(int roster)
	{
		return (cards.GetPlayers(PlayerBaseList.IsPlayer, roster, false));
	}
	public List<PlayerBase> GetNonRosterBatters(int roster)
	{
		return (cards.GetPlayers(PlayerBaseList.IsBatter, roster, false));
	}
	public List<PlayerBase> GetNonRosterPitchers(int roster)
	{
		return (cards.GetPlayers(PlayerBaseList.IsPitcher, roster, false));
	}
}
