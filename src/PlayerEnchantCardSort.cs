/*
 * Orders the player list for the enchant page so that every card of one player sits together. Each
 * group is ranked by the highest overall among that player's cards. SetupList wraps each
 * PlayerBase in a Card and keeps the first card per playerID as that group's representative.
 * CompareList writes the group's best overall into every card's order. Card.Compare then sorts,
 * and the sorted cards are copied back into the caller's list.
 */
using System;
using System.Collections.Generic;


//-------------------------------------------------------------//
/// <summary>
/// 카드 강화 페이지	:	목록 카드 정렬 알고리즘
/// </summary>
public class PlayerEnchantCardSort
{
	public class Card
	{
		public int				order = 0;
		public PlayerBase		pb;

		/// <summary>
		/// Descending on every key in turn: order, then playerID, then overall, enchant level and
		/// enchant point. Returning 1 when left is smaller puts the larger value first.
		/// </summary>
		public static int Compare(Card left, Card right)
		{
			if (left.order < right.order)			
				return 1;
			else if (left.order > right.order)
				return -1;
			else if (left.pb.playerID < right.pb.playerID)
				return 1;		
			else if (left.pb.playerID > right.pb.playerID)
				return -1;
			else if (left.pb.overall < right.pb.overall)		
				return 1;	
			else if (left.pb.overall > right.pb.overall)
				return -1;
			else if (left.pb.playerEnchant < right.pb.playerEnchant)
				return 1;		
			else if (left.pb.playerEnchant > right.pb.playerEnchant)
				return -1;

			else if (left.pb.playerEnchantPoint < right.pb.playerEnchantPoint)
				return 1;		
			else if (left.pb.playerEnchantPoint > right.pb.playerEnchantPoint)
				return -1;

			else
				return 0;		
		}
	}

	static Comparison<Card>		tc;


	/// <summary>
	/// Rewrites lst in place and returns that same list. A null list returns null. List.Sort is not
	/// stable, so cards equal on all five keys may swap places.
	/// </summary>
	public static List<PlayerBase> Sort( ref List<PlayerBase> lst )
	{
		if (lst == null)	return null;

		List<Card>					cardlst	= new List<Card>();
		Dictionary<int, Card>		sortlst	= new Dictionary<int, Card> ();

		// 일반카드, 강화카드 성분 각 리스트 만들기
		SetupList( ref cardlst, ref sortlst, lst );

		// 오베롤리 비교 후 동급일 경우 강화카드 오버롤을 기본 카드와 비교후 큰수로 기본 카드에 집어넣기
		CompareList( ref cardlst, ref sortlst );

		cardlst.Sort( Card.Compare );

		lst.Clear();
		foreach( Card c in cardlst )
		{
			lst.Add( c.pb );
		}

		return lst;
	}

	private static void SetupList( ref List<Card> cardlst, ref Dictionary<int, Card> sortlst, List<PlayerBase> lst )
	{
		foreach( PlayerBase c in lst )
		{
			Card newcard = new Card();
			newcard.order = 0;
			newcard.pb = c;
			cardlst.Add( newcard );

			// A repeated playerID keeps its first card as the representative in sortlst. Its order
			// field then holds the running maximum for the whole group.
			if (!sortlst.ContainsKey( newcard.pb.playerID ) )
				sortlst.Add( newcard.pb.playerID, newcard );
		}
	}

	/// <summary>
	/// Example: cards A(id 5, overall 80), B(id 5, overall 85), C(id 7, overall 83). The first pass
	/// gives id 5 order 85 and id 7 order 83. The second pass copies these onto A, B and C, and the
	/// sort yields B, A, C.
	/// </summary>
	private static void CompareList( ref List<Card> cardlst, ref Dictionary<int, Card> sortlst )
	{
		foreach (KeyValuePair<int, Card> j in sortlst)
		{
			foreach (Card pb in cardlst)
			{
				if (j.Key == pb.pb.playerID)
				{
					// Order starts at 0, so a group whose overalls are all 0 or below keeps order
					// 0.
					j.Value.order = j.Value.order < pb.pb.overall ? pb.pb.overall : j.Value.order;
				}
			}
		}

		// Must run after the first pass has finished, so every card receives its group's final
		// maximum rather than a partial one.
		foreach (KeyValuePair<int, Card> j in sortlst)
		{
			foreach (Card pb in cardlst)
			{
				if (j.Key == pb.pb.playerID)
				{
					pb.order = j.Value.order;
				}
			}
		}
	}

}
