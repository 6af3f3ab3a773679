/*
 * Static helpers for the management screens of a baseball card game. They cover lookups into
 * static data tables (players, positions, items, equipment, skills, teams, stadiums, uniforms,
 * shop option packs) and turn IDs into localized text through GetString. They also read cards and
 * rosters through singleton managers, keep the notice-mark (badge) counts, and supply comparison
 * delegates for sorting players, equipment and skills. The manager properties re-read
 * Singleton<T>.Inst on every access, so no manager reference is stored here. The badge helpers
 * share one pattern: adjust or replace a stored count on NoticeMarkManager, turn the mark on only
 * when that count is positive, then call CheckNoticeMark. Most lookups return null, an empty
 * string, "-", "--" or 0 when a table row is missing, so callers must handle those values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;

using UnityEngine;

using Card;
using Manage;
using Match;
using TeamDeck;

namespace Manage
{
	/// <summary>
	/// Holds no fields of its own. The only state it touches directly is the CreateGuideNo
	/// PlayerPrefs key; everything else lives in the managers and static tables it calls.
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// Each manager accessor below returns the singleton's current instance at call time
		/// instead of storing a reference.
		/// </summary>
		public static ItemManager itemMgr	{ get { return Singleton<ItemManager>.Inst; } }
		public static CardManager cardMgr	{ get { return Singleton<CardManager>.Inst; } }
		public static RosterManager rosterMgr	{ get { return Singleton<RosterManager>.Inst; } }
		public static NoticeMarkManager notiMarkMgr { get { return Singleton<NoticeMarkManager>.Inst; } }
		public static CollectionManager collectionMgr { get { return Singleton<CollectionManager>.Inst; } }

		public static EquipManager equipMgr	{ get { return Singleton<EquipManager>.Inst; } }
		public static StaffManager staffMgr	{ get { return Singleton<StaffManager>.Inst; } }
		public static PlayerDraftManager draftMgr { get { return Singleton<PlayerDraftManager>.Inst; } }

		/// <summary>
		/// True when the roster after the default one is valid in RosterManager. The roster
		/// sprite-name helpers use it to choose the "on" variant for roster 1.
		/// </summary>
		public static bool isRosterAdd		{ get { return rosterMgr.IsValidRoster(Roster.defRosterNo + 1); } }

		/// <summary>
		/// Stored in PlayerPrefs under CreateGuideNo, so the value survives restarts. A read
		/// returns 0 when the key was never written. The setter writes the key but does not call
		/// PlayerPrefs.Save itself.
		/// </summary>
		public static int guideNumber
		{
			get 
            { 
                return PlayerPrefs.GetInt("CreateGuideNo", 0);
            }
			set 
			{ 
				PlayerPrefs.SetInt("CreateGuideNo", value);
			}
		}
		
		// Position ----------------------------
		public static bool IsPitcherPosition(PlayerPosition pos)
		{
			// P, SP, RP and CP count as pitchers. Every other value, including None and Max,
			// returns false.
			switch (pos)
			{
			case PlayerPosition.P:
			case PlayerPosition.SP:
			case PlayerPosition.RP:
			case PlayerPosition.CP:		return true;
			}
			return false;
		}

		public static PlayerPosition GetPlayerMainPosition(int uID)
		{
			PlayerData pPlayerTBL = PlayerTBL.GetData(uID);
			// PlayerPosition.Max acts as the "no such player" result. GetPositionName and
			// GetPositionNameENG pass it on to the position table, which then decides the output.
			if (null == pPlayerTBL) return PlayerPosition.Max;
			return (PlayerPosition)pPlayerTBL.mainPosition;
		}

		public static string GetPlayerNameText(int uID)
		{
			PlayerData pPlayerTBL = PlayerTBL.GetData(uID);
			// "--" marks a player ID with no table row.
			if (null == pPlayerTBL) return "--";
			return pPlayerTBL.name;
		}
		public static string GetPlayerYearNameText(int uID)
		{
			PlayerData pData = PlayerTBL.GetData(uID);
			// A missing player row returns "--", while a row with an empty name logs an error and
			// returns a single "-", so the two failures look different on screen.
			if (null != pData)
			{
				if (string.IsNullOrEmpty(pData.name))
				{
					Debug.LogError(string.Format("GetPlayerNameText Error : {0}, {1}", pData.year, pData.name));
					return "-";
				}
				// Prefixes the name with the short year from GetPlayerSubYear. For example, year
				// 1998 and name Kim give "'98 Kim".
				return string.Format("{0} {1}", GetPlayerSubYear(pData.year), pData.name);
			}
			return "--";
		}
		public static PlayerBase FindPlayerCard(int uID)	{ return cardMgr.FindCard(uID); }
		/// <summary>
		/// Removal order matters: equipment linked to the card's unique ID is released first, then
		/// the card leaves CardManager, and last the collection manager is handed the same card
		/// object to update its state. A null card does nothing.
		/// </summary>
		public static void RemovePlayerCard(PlayerBase card)
		{
			if (null == card) return;
			equipMgr.RemoveEquipByPlayerUID(card.uniqueID);
			cardMgr.RemoveCard(card.uniqueID);
			collectionMgr.CheckingDeleteCard(card);
		}
		/// <summary>
		/// Writes the auction price to every owned card with the same player ID, enchant level and
		/// break value, skipping rental cards. Duplicate copies of one card therefore all get the
		/// same price. Returns true when at least one card was updated.
		/// </summary>
		public static bool RefreshPlayerPrice(int playerUID, int enchant, byte breakValue, long auctionPrice)
		{
			List<PlayerBase> players = cardMgr.GetPlayers();
			int nCount = 0;
			foreach (PlayerBase player in players)
			{
				if (player.playerID == playerUID &&
					player.playerEnchant == enchant &&
					player.breakValue == breakValue &&
					player.isRentalCard == false)
				{
					player.price = auctionPrice;
					nCount++;
				}
			}
			return (0 < nCount) ? true : false;
		}

		/// <summary>
		/// The given card serves only as a key. Its identical siblings are repriced too, and the
		/// card itself only if it is not a rental.
		/// </summary>
		public static bool RefreshPlayerPrice(PlayerBase player, long auctionPrice)
		{
			if (null != player)
			{
				return RefreshPlayerPrice(player.playerID, player.playerEnchant, player.breakValue, auctionPrice);
			}
			return false;
		}

		public static string GetPlayerSubYear(int nYear)
		{
			if (0 >= nYear) return string.Empty;
			// Keeps the last two digits and zero-pads them: 2005 gives 5 and shows as "'05", while
			// 1999 gives "'99". Zero or negative years return an empty string, so the name then
			// starts with a space.
			int nSlicedYear = nYear % 100;
			return string.Format("'{0:D2}", nSlicedYear);
		}

		// Position
		public static string GetPositionName(PlayerPosition pos)
		{
			// Looks up the position row and localizes its stringID. Returns null, not an empty
			// string, when the position (for example the Max sentinel) has no row.
			PlayerDefinePositionIdData pData = PlayerDefinePositionIdTBL.GetData(pos);
			if (null != pData)
				return GetString(pData.stringID);
			return null;
		}

		public static string GetPositionName(int uID)
		{
			return GetPositionName(GetPlayerMainPosition(uID));
		}

		public static string GetPositionNameENG(PlayerPosition pos)
		{
			// None is rejected before the lookup. The English variant reads commonStrID instead of
			// stringID.
			if (pos != PlayerPosition.None)
			{
				PlayerDefinePositionIdData pData = PlayerDefinePositionIdTBL.GetData(pos);
				if (null != pData)
					return GetString(pData.commonStrID);
			}
			return null;
		}

		public static string GetPositionNameENG(int uID)
		{
			return GetPositionNameENG(GetPlayerMainPosition(uID));
		}

		public static string GetLineupPositionPitcherName(int slotIndex)
		{
			// Lineup slots 0 to 10 each map to one fixed string ID. Any other slot shows "--".
			switch (slotIndex)
			{
			case 0: return GetString(900029);
			case 1: return GetString(900030);
			case 2: return GetString(900031);
			case 3: return GetString(900032);
			case 4: return GetString(900033);
			case 5: return GetString(900034);
			case 6: return GetString(900035);
			case 7: return GetString(900036);
			case 8: return GetString(900037);
			case 9: return GetString(900038);
			case 10: return GetString(900028);

			default: return "--";
			}
		}

		public static string GetAllStarPositionPitcherName(int slotIndex)
		{
			// Same 0–10 slot scheme as the lineup version, but with its own consecutive block of
			// string IDs in slot order.
			switch (slotIndex)
			{
			case 0: return GetString(911820);
			case 1: return GetString(911821);
			case 2: return GetString(911822);
			case 3: return GetString(911823);
			case 4: return GetString(911824);
			case 5: return GetString(911825);
			case 6: return GetString(911826);
			case 7: return GetString(911827);
			case 8: return GetString(911828);
			case 9: return GetString(911829);
			case 10: return GetString(911830);

			default: return "--";
			}
		}

		public static string GetPitchTypeString(int pitchId)
		{
			// A pitch ID of zero or below and an unknown pitch ID both give an empty string, so
			// the result can be concatenated without a null check.
			if (pitchId <= 0) return string.Empty;

			PlayerDefinePitch data = PlayerDefinePitchTBL.GetData(pitchId);
			if (data == null) return string.Empty;
			return GetString(data.stringID);
		}

		public static string GetPitchTypeEngString(int pitchId)
		{
			// Same guards as GetPitchTypeString, but it localizes the row's commonStrID.
			if (pitchId <= 0) return string.Empty;

			PlayerDefinePitch data = PlayerDefinePitchTBL.GetData(pitchId);

			if (data == null) return string.Empty;

			return GetString(data.commonStrID);
		}

		// Kind ----------------------------
		public static string GetKindNameKor(int nKind)
		{
			return PlayerDefineKindTBL.GetKindNameKor(nKind);
		}

		public static string GetKindNameEng(int nKind)
		{
			return PlayerDefineKindTBL.GetKindNameEng(nKind);
		}

		public static string GetKindEmblem(int nKind)
		{
			// Two-step lookup: the kind row gives an emblem ID, and the emblem row gives the icon
			// name. A miss at either step returns null.
			PlayerDefineKindData pKindData = PlayerDefineKindTBL.GetKindData(nKind);
			if (pKindData == null)
				return null;
			PlayerDefineEmblemData pEmblem = PlayerDefineEmblemTBL.GetData(pKindData.emblemID);
			return (null != pEmblem) ? pEmblem.emblemIcon : null;
		}

		// Stat ----------------------------
		public static int GetLineupTotalOverall(int rosterNo, bool bPitcher)
		{
			// Averages over only the pitchers or only the batters of the roster, through the list
			// overload below.
			if (bPitcher) 
				return GetLineupTotalOverall(rosterMgr.GetLineupPitchers(rosterNo));
			else
				return GetLineupTotalOverall(rosterMgr.GetLineupBatters(rosterNo));
		}

		public static int GetLineupTotalOverall(int rosterNo)
		{
			// Averages over the whole lineup that RosterManager returns for the roster number.
			return GetLineupTotalOverall(rosterMgr.GetLineupPlayer(rosterNo));
		}

		public static int GetLineupTotalOverall(List<PlayerBase> players)
		{
			// A null or empty list returns 0 before any division.
			if (null == players || 0 == players.Count) return 0;
			int totalOverall = 0;
			int count = 0;
			foreach (PlayerBase player in players)
			{
				// Null entries are skipped and also left out of the divisor, so empty lineup slots
				// do not pull the average down.
				if (null != player)
				{
					totalOverall += player.overall;
					++count;
				}
			}
			
			// Integer division truncates: overalls 80, 81 and 81 sum to 242, and 242 / 3 gives 80.
			// A list of only nulls gives 0.
			return (0 < count) ? totalOverall/count : 0;
		}

		// 스탯 한계치 조절
		public static int GetLimitStat(int nStat)
		{
			// Both bounds are read from GameCommonTBL on every call. Mathf.Clamp then pins any
			// value outside the range to the nearest bound.
			int statMin = GameCommonTBL.GetData(GameCommonData.DefaultStatMin);
			int statMax = GameCommonTBL.GetData(GameCommonData.DefaultStatMax);
			return Mathf.Clamp(nStat, statMin, statMax);
		}

		//재계약
		public static bool GetRecharterPlayerList(int roster, int lessValue, out List<PlayerBase> players, out int discardedCount)
		{
			discardedCount = 0;
			players = new List<PlayerBase>();

			// Uses the roster's card list. An empty roster is logged as an error and returns false
			// with an empty players list.
			List<PlayerBase> list = cardMgr.GetRosterPlayers(roster);
			if (0 >= list.Count)
			{
				Debug.LogErrorFormat("[SEASON] lineup({0}) list error!", roster .ToString());
				return false;
			}

			foreach (PlayerBase player in list)
			{
				// Keeps cards whose remaining contract count is at or below lessValue. For
				// example, lessValue 0 selects only cards with no renewals left.
				if (player.remainRecharter <= lessValue)
				{
					players.Add(player);
				}
			}

			return (0 < players.Count) ? true : false;
		}

		public static bool GetRecharterPlayerList(Match.TeamInfo teamInfo, int lessValue, out List<PlayerBase> players, out int discardedCount)
		{
			discardedCount = 0;
			players = new List<PlayerBase>();

			// Same filter over a match team's players. Unlike the roster overload, an empty team
			// only returns false and logs nothing.
			foreach (PlayerBase player in teamInfo.players)
			{
				if (player.remainRecharter <= lessValue)
				{
					players.Add(player);
				}
			}

			return (0 < players.Count) ? true : false;
		}

		public static bool GetRecharterAllLineupPlayerList(int lessValue, out List<PlayerBase> players, out int discardedCount)
		{
			int valueDefault = 0;
			int valueSub = 0;
			players = new List<PlayerBase>();
			List<PlayerBase> list;

			// The default roster fills players directly, and the following roster's matches go
			// into a second list to be merged below.
			GetRecharterPlayerList(Roster.defRosterNo, lessValue, out players, out valueDefault);
			GetRecharterPlayerList(Roster.defRosterNo+1, lessValue, out list, out valueSub);

			discardedCount = valueDefault + valueSub;
			// A card from the second roster is added only if its unique ID is not already in the
			// result, so a card found in both rosters appears once.
			foreach (PlayerBase sub in list)
			{
				bool isAdd = false;
				foreach (PlayerBase source in players)
				{
					if (sub.uniqueID == source.uniqueID)
					{
						isAdd = true;
						break;
					}
				}
				if (!isAdd) 
                {
                    players.Add(sub);
                }
			}

			return (0 < players.Count) ? true : false;
		}


		public static bool IsExistsContractEndPlayerAllRoster()
		{
			// Short-circuits: the second roster is read only when the default roster has no
			// contract-ended card.
			if (IsExistsContractEndPlayer(Roster.defRosterNo) ||
				IsExistsContractEndPlayer(Roster.defRosterNo+1))
				return true;
			return false;
		}
		public static bool IsExistsContractEndPlayer(int roster)
		{
			List<PlayerBase> list = cardMgr.GetRosterPlayers(roster);

			// An empty roster is logged as an error and reported as false rather than "no
			// contract-ended player".
			if (0 >= list.Count)
			{
				Debug.LogErrorFormat("[SEASON] lineup({0}) list error!", roster.ToString());
				return false;
			}

			return IsExistsContractEndPlayer(list);
		}
		public static bool IsExistsContractEndPlayer(List<PlayerBase> players)
		{
			foreach (PlayerBase player in players) 
            {
                // A card counts as contract-ended once remainRecharter is 0 or below. The scan
                // stops at the first such card.
                if (player.remainRecharter <= 0)
				   return true;
            }
			return false;
		}

		public static bool IsExistsContractEndPlayer(Match.TeamInfo teamInfo)
		{
			foreach (PlayerBase player in teamInfo.players) 
            {
				// Same rule as the list overload, applied to a match team's players.
				if (player.remainRecharter <= 0) return true;
            }
			return false;
		}

		/*
		 *방출
		 */
		public static bool IsExistsDiscardedPlayer(int roster)
		{
			// An empty roster is logged and returns false. Otherwise the result comes from the
			// list overload.
			List<PlayerBase> list = cardMgr.GetRosterPlayers(roster);

			if (0 >= list.Count)
			{
				Debug.LogErrorFormat("[SEASON] lineup({0}) list error!", roster.ToString());
				return false;
			}

			return IsExistsDiscardedPlayer(list);
		}

		public static bool IsExistsDiscardedPlayer(List<PlayerBase> players)
		{
			return false;
		}


		/// <summary>
		/// Sums the cost of raising a stat incStat times. Each step reads the row for the current
		/// base value, pays calcBase + calcPlus × addStat, then raises both values by one. Example:
		/// basStat 50, addStat 3, incStat 2, with rows (10, 2) for 50 and (12, 2) for 51, costs (10
		/// + 6) + (12 + 8) = 36. An incStat of 0 or less costs 0.
		/// </summary>
		public static int GetNeedfulTranningPoint(int basStat, int addStat, int incStat = 1)
		{
			int tPoint = 0;
			for (int idx = 0; idx < incStat; ++idx)
			{
				var data = ManageLevelupNeedPointTBL.GetData(basStat);
				if (null == data)
				{
					// A missing cost row pauses the editor through Debug.Break and returns
					// int.MaxValue. No real point total can reach that value, so any affordability
					// check fails.
					Debug.Break();
					return int.MaxValue;
				}
				
				tPoint += data.calcBase + data.calcPlus * addStat;
				++basStat;
				++addStat;
			}

			return tPoint;
		}

		/// tPoint : 검사할 트레이낭 포인트(UserInfo)
		/// basStat : 기본 { pb.stat, pb.stat, ... }
		/// addStat : 서브 { pb.GetStat(PlayerAddStat.P_Control), ... }
		public static bool IsEnableTranningPointUP(int tPoint, int basStat, int addStat, int incStat = 1)
		{
			// True when the held points cover the full cost. A missing cost row yields
			// int.MaxValue, so this is then false.
			return (tPoint >= GetNeedfulTranningPoint(basStat,addStat, incStat)) ? true : false;
		}

		/// <summary>
		/// Reports whether the card can raise any one stat by a single step with its own training
		/// points. It looks at the pitcher stats or the batter stats and stops at the first
		/// affordable one. An unknown unique ID gives false.
		/// </summary>
		public static bool IsEnableTranningPointUP(int uniquePlayerID)
		{
			PlayerBase pb = FindPlayerCard(uniquePlayerID);
			if (null == pb)
				return false;

			int tPoint = pb.trainingPoint;

			Bit32Flag localFlag;
			localFlag = new Bit32Flag();
			// Bit 2 is the only flag set. It is passed to each second GetStat call, whose result
			// becomes the addStat input of the cost formula.
			localFlag.Active(2);

			// Pitchers are tested on seven pitching stats, and everyone else on the seven batting
			// and fielding stats in the else branch.
			if (pb.IsPitcher())
			{
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.P_Control), pb.GetStat(PlayerAddStat.P_Control, localFlag)))	
                {
                    return true;
                }
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.P_Movement), pb.GetStat(PlayerAddStat.P_Movement, localFlag)))		
                {
                    return true;
                }
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.P_Power), pb.GetStat(PlayerAddStat.P_Power, localFlag)))			
                {
                    return true;
                }
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.P_Speed), pb.GetStat(PlayerAddStat.P_Speed, localFlag)))			
                {
                    return true;
                }
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.P_Stamina), pb.GetStat(PlayerAddStat.P_Stamina, localFlag)))		
                {
                    return true;
                }
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.P_Spirits), pb.GetStat(PlayerAddStat.P_Spirits, localFlag)))		
                {
                    return true;
                }
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.P_Recovery), pb.GetStat(PlayerAddStat.P_Recovery, localFlag)))		
                {
                    return true;
                }
			}
			else
			{
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.B_LContact), pb.GetStat(PlayerAddStat.B_LContact, localFlag)))		
                {
                    return true;
                }
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.B_RContact), pb.GetStat(PlayerAddStat.B_RContact, localFlag)))		
                {
                    return true;
                }
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.B_Power), pb.GetStat(PlayerAddStat.B_Power, localFlag)))			
                {
                    return true;
                }
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.B_Eye), pb.GetStat(PlayerAddStat.B_Eye, localFlag)))			
                {
                    return true;
                }
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.B_Speed), pb.GetStat(PlayerAddStat.B_Speed, localFlag)))		
                {
                    return true;
                }
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.B_Defense), pb.GetStat(PlayerAddStat.B_Defense, localFlag)))		
                {
                    return true;
                }
				if (IsEnableTranningPointUP(tPoint, pb.GetStat(PlayerAddStat.B_Throw), pb.GetStat(PlayerAddStat.B_Throw, localFlag)))			
                {
                    return true;
                }
			}

			return false;
		}


		public static int GetMaxPlayerLevel(int playerKind, int breakValue)
		{
			return ManageLevelupExpTBL.GetMaxPlayerLevel(playerKind, breakValue);
		}

		public static int GetPlayerLevelByExp(int playerKind, int playerExp, int breakVal)
		{
			return ManageLevelupExpTBL.GetLevelByTotalExp(playerKind, playerExp, breakVal);
		}

		/// <summary>
		/// Level 1 or lower needs no experience. Otherwise the result is the cumulative total
		/// stored for that level, or 0 when the row is missing.
		/// </summary>
		public static int GetTotalExpByLevel(int playerKind, int level, int breakValue)
		{
			if (1 >= level) return 0;
			var data = ManageLevelupExpTBL.GetData(playerKind, level, breakValue);
			return (null != data) ? data.levelupTotalExp : 0;
		}

		/// <summary>
		/// Returns the progress within the current level as a value from 0 to 1. A level of 0 or
		/// less is first worked out from the experience, and if that is still 0 or less the result
		/// is 0. Example: start total 1000, next total 1500 and exp 1250 give 250 / 500 = 0.5.
		/// Clamp01 caps experience beyond the next threshold at 1.
		/// </summary>
		public static float GetExpRateAtPlayerLevel(int kind, int exp, int level, int breakValue)
		{
			if (0 >= level)
			{
				level = GetPlayerLevelByExp(kind, exp, breakValue);
			}
			if (0 >= level) return 0f;

			int startLevelTotalExp = GetTotalExpByLevel(kind, level, breakValue);
			int endLevelTotalExp = GetTotalExpByLevel(kind, level + 1, breakValue);

			return Mathf.Clamp01((float)(exp - startLevelTotalExp) / (float)(endLevelTotalExp - startLevelTotalExp));
		}
		// Stadium ----------------------------
		public static StadiumData GetStadiumData(int stadiumID)
		{
			return StadiumTBL.GetData(stadiumID);
		}

		public static string GetStadiumName(int stadiumID)
		{
			StadiumData stadiumData = GetStadiumData(stadiumID);
			if (null == stadiumData) return string.Empty;
			return stadiumData.name;
		}

		public static int GetStadiumIDFromTeamID(int teamID)
		{
			// Returns the team's home ground ID from the team list, or 0 when the team ID is
			// unknown.
			TeamListData pTeamList = GetTeamListData(teamID);
			if (null != pTeamList)
				return pTeamList.teamGround;
			return 0;
		}

		public static int GetInningCountByInningType(Versus.eInningType innType)
		{
			// Each listed inning type maps to a fixed count. Any type not listed returns 1, the
			// same as Inning9.
			switch (innType)
			{
			case Versus.eInningType.Inning1:
				return 9;
			case Versus.eInningType.Inning4:
				return 6;
			case Versus.eInningType.Inning9:
				return 1;
			}
			return 1;
		}
		
		// Item ----------------------------
		public static ItemTBLData GetItemData(int itemID)
		{
			// A non-positive ID returns null without querying the table.
			return (0 < itemID) ? ItemTBL.GetData(itemID) : null;
		}

		public static ItemTBLData GetItemDataByCategory(ITEM_EFFECT_CATEGORY category)
		{
			return ItemTBL.GetDataByCategory(category);
		}

		public static ITEM_EFFECT_CATEGORY GetItemCategoryByID(int itemID)
		{
			// Returns effect_none when the item ID has no row.
			var data = ItemTBL.GetData(itemID);
			if (null != data)
				return data.effectCategory;
			return ITEM_EFFECT_CATEGORY.effect_none;
		}

		public static string GetItemName(ItemUnit item, bool isNameMark = true)
		{
			// The stack count goes in as nItemCount. For some effect categories (see 106 below)
			// that value is an ID rather than a quantity.
			return GetItemName(item.itemID, item.itemCount, isNameMark);
		}
		
		/// <summary>
		/// Chooses a display format by effect category first and by item filter second. Special
		/// cases are category 5 with a count, category 106 and category 22 without a name mark;
		/// everything else falls through to the filter switch. Returns null for an unknown item.
		/// </summary>
		public static string GetItemName(int nItemUID, long nItemCount = 0, bool isNameMark = true)
		{
            ItemTBLData itemData = GetItemData(nItemUID);
			if (null == itemData) return null;
			// Appends the count and a suffix string to the item name, but only when a count is
			// given.
			if (itemData.itemEffectCategory == 5  && nItemCount != 0)
			{
                return String.Format("{0} {1}{2}", GetString(itemData.itemName), nItemCount, GetString(936459));
			}
			if (itemData.itemEffectCategory == 106)
			{
				// The long count is narrowed to int and used as a player table ID. The template
				// receives the kind name, the year-and-name text and a fixed 1. An unknown player
				// shows "--".
				PlayerData pPlayerData = PlayerTBL.GetData((int)nItemCount);
				if (null != pPlayerData)
				{
					return String.Format(GetString(900090), 
						PlayerDefineKindTBL.GetKindNameKor(pPlayerData.kind),
						Card.Utility.GetPlayerYearAndName(pPlayerData),
						1);
				}
				else
				{
					return "--";
				}
			}

            // Applies only when no name mark is wanted and no count is given. The label then shows
            // the value of the linked club buff.
            if (itemData.itemEffectCategory == 22 && !isNameMark && nItemCount == 0)
            {
                ClubBuffData buffData = ClubBuffTBL.GetData(itemData.itemEffectValue);
                if (buffData != null)
                {
                    switch (buffData.buffEffType)
                    {
                        case 1: // 이닝 진행 시 주는 Coin의 배수 증가 상향
                            return string.Format("{0}%", buffData.buffValue);
                        case 2: // 승리 시 Coin 지급 상향
                            return string.Format("+{0}", GetMoneyText(buffData.buffValue, false));
                    }
                }
                // An unknown buff type and a missing buff row both show "--".
                return "--";
            }
			
			string strName = string.Empty;
			switch ((ITEM_FILTER)itemData.itemFilter)
			{
			// For money-like items with a name mark, a count of 0 or less shows just the name, and
			// 12000 shows the n0-formatted amount followed by the name. Without a name mark only
			// the formatted amount is shown.
			case ITEM_FILTER.GameMoney:
			case ITEM_FILTER.Cash:
			case ITEM_FILTER.Mileage:
				if (isNameMark)
				{
					if (nItemCount <= 0)
						strName = GetString(itemData.itemName);
					else
						strName = string.Format("{0} {1}", GetMoneyText(nItemCount), GetString(itemData.itemName));
				}
				else
					strName = GetMoneyText(nItemCount);
				break;

			// For other items with a name mark, count 0 shows only the name and 3 shows "name x
			// 3". Without a name mark only "x 3" is shown, which includes "x 0".
			default:
				if (isNameMark)
					strName = (nItemCount == 0) ? GetString(itemData.itemName) : string.Format("{0} x {1}", GetString(itemData.itemName), nItemCount);
				else
					strName = string.Format("x {0}", nItemCount);
				break;
			}
			return strName;
		}

		public static string GetItemIconName(int nItemUID)
		{
			ItemTBLData itemData = GetItemData(nItemUID);
			// Returns an empty string, not null, for an unknown item.
			return (null != itemData) ? itemData.itemIcon : string.Empty;
		}

		public static int GetMyItemCount(ITEM_EFFECT_CATEGORY category)
		{
			return itemMgr.GetItemCountByEffCategory((int)category);
		}

		public static List<ItemData> GetMyItemList(ITEM_EFFECT_CATEGORY category)
		{
			List<ItemData> lst = null;
			// The list comes from ItemManager through the out parameter and is returned as
			// assigned, null included.
			itemMgr.GatherItemByEffCategory((int)category, out lst);
			return lst;
		}

		// Equip ----------------------------
		public static PlayerEquipData GetEquipData(int itemID)
		{
			// The item's itemEffectValue is the key into EquipListTBL. A null item row returns
			// null through the overload below.
			ItemTBLData pItemData = ItemTBL.GetData(itemID);
			return GetEquipData(pItemData);
		}

		public static PlayerEquipData GetEquipData(ItemTBLData itemData)
		{
			if (null != itemData)
				return EquipListTBL.GetData(itemData.itemEffectValue);
			return null;
		}

		/// <summary>
		/// Bool form of the same two-step lookup. It returns false when either row is missing, and
		/// pEquipData is then null.
		/// </summary>
		public static bool GetEquipData(int itemUID, out PlayerEquipData pEquipData)
		{
			pEquipData = null;
			ItemTBLData pItemData = ItemTBL.GetData(itemUID);
			if (null == pItemData)
				return false;

			pEquipData = EquipListTBL.GetData(pItemData.itemEffectValue);
			if (null == pEquipData)
				return false;

			return true;
		}
		/// <summary>
		/// Gathers owned equip-category items and keeps those whose equipment row allows pitchers
		/// or batters, as requested. Items with no equipment row are dropped. An item whose row
		/// sets both flags passes for either request.
		/// </summary>
		public static List<ItemData> GetEquipList(bool bPitcher)
		{
			List<ItemData> pEquipmentList = null;
			Singleton<ItemManager>.Inst.GatherItemByEffCategory((int)ITEM_EFFECT_CATEGORY.equip, out pEquipmentList);
			List<ItemData> lstCompare = new List<ItemData>();
			foreach (ItemData itemData in pEquipmentList)
			{
				PlayerEquipData equipData = EquipListTBL.GetData(itemData.nItemEffValue);
				if (null == equipData)
					continue;
				if (bPitcher)
				{
					if (equipData.isPitcher)
						lstCompare.Add(itemData);
				}
				else
				{
					if (equipData.isBatter)
						lstCompare.Add(itemData);
				}
			}
			return lstCompare;
		}

		
		public static string GetEquipGradeIconName(int equipGrade)
		{
			// "-" is the fallback icon name when the grade has no row.
			string strIcon = "-";
			EquipGradeData equipGradeData = EquipGradeTBL.GetData(equipGrade);
			if (equipGradeData != null)
				strIcon = equipGradeData.gradeIcon;
			return strIcon;
		}
		public static string GetEquipGradeIconName(ItemTBLData itemData)
		{
			// Reads the grade icon from the item's equipment row rather than from EquipGradeTBL,
			// and falls back to "-".
			string strIcon = "-";
			PlayerEquipData equipData = GetEquipData(itemData);
			if (equipData != null)
				strIcon = equipData.gradeIcon;
			return strIcon;
		}
		
		public static UIAtlas GetEquipAtlas()
		{
			// Loads the atlas prefab through AssetLoader on every call and returns its UIAtlas
			// component, or null when the asset is missing.
			GameObject rscObject = AssetLoader.LoadAsset<GameObject>("UIAtlas", "A_EQUIP");
			if (null == rscObject) return null;
			return rscObject.GetComponent<UIAtlas>();
		}
		public static UIAtlas GetCommonAtlas()
		{
			GameObject rscObject = AssetLoader.LoadAsset<GameObject>("UIAtlas", "A_Common");
			if (null == rscObject) return null;
			return rscObject.GetComponent<UIAtlas>();
		}

		// Skill
		public static string GetSkillGradeIcon(int skillGrade)
		{
			// "-" is the fallback when the skill grade has no row.
			string strIcon = "-";
			SkillGradeData skillGradeData = SkillGradeTBL.GetData(skillGrade);
			if (skillGradeData != null)
				strIcon = skillGradeData.gradeIcon;
			return strIcon;
		}

		public static bool IsChangeSkill(int uniqueID)
		{
			// An unknown unique ID means the card cannot change skills.
			PlayerBase pPlayer = Singleton<CardManager>.Inst.FindCard(uniqueID);
			if (null == pPlayer)
				return false;
			return IsChangeSkill(pPlayer);
		}
		public static bool IsChangeSkill(PlayerBase pBase)
		{
			if (null == pBase)
				return false;

			// A card with no skill, or with a skill ID that has no row, counts as grade 0.
			int currSkillID = pBase.skillUID;
			SkillData skillData = (0 < currSkillID) ? SkillListTBL.GetData(currSkillID) : null;

			int currSkillGrade = (null == skillData) ? 0 : skillData.skillGrade;

			// A skill can be rerolled exactly when a reroll probability row exists for the card's
			// kind, enchant level and current grade. The row's contents are not examined here.
			SkillGradeReProbabilityData skillRpData
				= SkillGradeReProbabilityTBL.GetData(pBase.cardKind, pBase.playerEnchant, currSkillGrade);
			if (null == skillRpData)
				return false;

			return true;
		}

		/// <summary>
		/// Builds the candidate skills for a player. The special-stat row supplies base skill IDs,
		/// and the reroll row for kind, enchant and grade supplies one probability per offset. For
		/// each base ID and each offset j with a nonzero probability, skill base + j is added if it
		/// exists; for example, base 5000 with probabilities [0, 30, 70] adds 5001 and 5002.
		/// Returns null when any of the three lookups fails.
		/// </summary>
		public static List<SkillData> GetSkillList(int playerID, int currSkillGrade, int playerEnchant)
		{
			
			// 만들고자하는 선수의 
			PlayerData pPlayerData = PlayerTBL.GetData(playerID);
			if (null == pPlayerData)
			{
				return null;
			}

			PlayerStatSpecialData psspData = PlayerStatSpecialTBL.GetData(pPlayerData.statSpecialID);
			if (null == psspData)
			{
				return null;
			}

			SkillGradeReProbabilityData skillRpData
				= SkillGradeReProbabilityTBL.GetData(pPlayerData.kind, playerEnchant, currSkillGrade);
			if (null == skillRpData)
				return null;

			List<SkillData> curSkillDataList = new List<SkillData>();
			int skillGroupNO = psspData.skillGroupNO;
			// Only skill group 1 adds candidates. Any other group returns an empty, non-null list.
			if (skillGroupNO == 1)
			{
				for (int i = 0; i < psspData.skillIDs.Count; i++)
				{
					for (int j = 0; j < skillRpData.probabilitys.Count; j++)
					{
						if (0 == skillRpData.probabilitys[j])
							continue;

						SkillData _data = SkillListTBL.GetData(psspData.skillIDs[i] + j);
						if (_data != null)
							curSkillDataList.Add(_data);
					}
				}
			}
			

			// Sorts by grade descending, with ties ordered by skill ID ascending.
			if (0 < curSkillDataList.Count)
				curSkillDataList.Sort(GetSkillListCompare);

			return curSkillDataList;
		}

		/// <summary>
		/// Grade from high to low first; equal grades fall back to ascending unique ID.
		/// </summary>
		public static int GetSkillListCompare(SkillData left, SkillData right)
		{
			int result = CompareSkillGradeDESC(left, right);
			if (0 == result) result = CompareSkillIDASC(left, right);
			return result;
		}

		// UserName
		public static int OnCheckName(string szName)
		{
			//# CResult 참조,
			// RESULT_SUCCESS				= 0,
			if (null == szName || 0 == szName.Length) return 1;					// RESULT_NAME_LACK
			// Only a one-character name can reach this branch, since empty names were rejected
			// above. The checks run in order, and the first failing one sets the returned code.
			if (2 > szName.Length && 0 < szName.Length) return 2;				// RESULT_NAME_SHORT
			// Rejects any character outside A–Z, a–z, 0–9 and the ㄱ–힣 range before the Korean-only
			// check runs.
			if (IsCheckSpecialText(szName)) return 3;							// RESULT_NAME_BADFILTER
			// Latin letters and digits pass the special-text check but fail here, so only Korean
			// characters are accepted in the end.
			if (!IsKorean(szName)) return 4;									// 한글만 입력되도록
			// Length is tested last: an eight-character Korean name returns 5, while seven
			// characters pass.
			if (7 < szName.Length) return 5;									// RESULT_NAME_LONG
			
			return 0;
		}

		public static bool IsKorean(string _teamName)
		{			
			// Checks every character even after a mismatch. An empty string returns true.
			bool isCheck = true;
			foreach (char ch in _teamName)
			{
				if (!IsKoreanChar(ch))
				{
					isCheck = false;
				}
			}
			return isCheck;

		}

		public static bool IsKoreanChar(char ch)
		{
			// Accepts the precomposed Hangul syllables 가–힣 and the Hangul compatibility jamo from
			// ㄱ to ㆎ.
			if ('가' <= ch && ch <= '힣' || 'ㄱ' <= ch && ch <= 'ㆎ')
			{
				return true;
			}

			return false;
		}

		// 영어, 숫자, 한글만 입력가능
		public static bool IsCheckSpecialText(string _idName)
		{
			// True when the string contains at least one character outside the listed classes.
			return Regex.IsMatch(_idName, @"[^A-Za-z0-9ㄱ-힣]", RegexOptions.IgnoreCase);
		}

		// String ----------------------------
		/// 선수 이름:성씨+국적(한국의 경우 미출력)
		public static string GetPlayerString(int stringID)
		{
			// Uses the name-language setting rather than the UI language. When no text exists, the
			// numeric ID itself is returned, so the result is never null or empty.
			var str = AppString.GetPlayerString(stringID, (int)GameSetting.Name_Language);
			return string.IsNullOrEmpty(str) ? stringID.ToString() : str;
		}

		/// Game 텍스트 : 게임내에서만 사용됨.
		public static string GetString(int stringID)
		{
			// Uses the current UI language setting.
			return GetString(stringID, (int)GameSetting.Language);
		}

		public static string GetString(int stringID, int country)
        {
			var str = AppString.GetString(stringID, country);
			
			// An empty or missing entry falls back to the ID as text (12345 becomes "12345"), so
			// callers always get a non-empty string.
			return string.IsNullOrEmpty(str) ? stringID.ToString() : str;

		}
		
		public static string GetStringFormat(int stringID, params object[] args)
		{
			// The localized text is used as the format string, so its placeholders must match the
			// arguments or string.Format throws.
			return string.Format(GetString(stringID), args);
		}

		public static string GetRandomStringTip(int contryType = 0)
		{
			return StringTipTBL.GetRandomTip(contryType);
		}

		public static string GetRandomLoadingImage()
		{
			return CommonLoadingImgTBL.GetRandomImage();
		}

		public static string GetWithdrawalComment()
		{
			return Utility.GetString(936331);
		}

		/// <summary>
		/// Builds multi-line text: a light-blue line and a red line (colored through
		/// UIColor.ToString), a blank line, two plain lines, another blank line, then four plain
		/// lines.
		/// </summary>
		public static string GetWithdrawalText()
		{
			string text = string.Empty;

			text += new UIColor(149, 210, 255).ToString(GetString(936364));
			text += "\n";

			text += new UIColor(255, 0, 0).ToString(GetString(936365));
			text += "\n";
			text += "\n";

			text += GetString(936366);
			text += "\n";
			text += GetString(936367);
			text += "\n";
			text += "\n";
			text += GetString(936368);
			text += "\n";
			text += GetString(936369);
			text += "\n";
			text += GetString(936370);
			text += "\n";
			text += GetString(936371);

			return text;
		} 

		public static string GetBroadCastMessage(byte btObtainType, byte btBreakValue)
		{
			return CommonBroadCastTBL.GetMsgFormat(btObtainType, btBreakValue);
		}

		public static string GetStatName(UnitEnum.PlayerStat statType)
		{
			// Maps each match stat to its label string. Any unlisted stat gives an empty string.
			switch (statType)
			{
			case UnitEnum.PlayerStat.P_Power: return GetString(900000);//"최대 구속";
			case UnitEnum.PlayerStat.P_Control: return GetString(900001);//"제구력";
			case UnitEnum.PlayerStat.P_Movement: return GetString(900002);//"구위";
			case UnitEnum.PlayerStat.P_Speed: return GetString(900003);//"주력";
			case UnitEnum.PlayerStat.P_Stamina: return GetString(900004);//"지구력";
			case UnitEnum.PlayerStat.P_Spirits: return GetString(900005);//"정신력";
			case UnitEnum.PlayerStat.P_Recovery: return GetString(900006);//"회복력";
			case UnitEnum.PlayerStat.B_RContact: return GetString(900007);//"우타정확";
			case UnitEnum.PlayerStat.B_LContact: return GetString(900008);//"좌타정확";
			case UnitEnum.PlayerStat.B_Power: return GetString(900009);//"파워";
			case UnitEnum.PlayerStat.B_Eye: return GetString(900010);//"선구안";
			case UnitEnum.PlayerStat.B_Speed: return GetString(900011);//"수비 반경";
			case UnitEnum.PlayerStat.B_Defense: return GetString(900012);//"수비 능력";
			case UnitEnum.PlayerStat.B_Throw: return GetString(900013);//"송구";
			case UnitEnum.PlayerStat.B_Contact: return GetString(900014);//"컨택";
			}
			return string.Empty;
		}

		public static string GetAddStatName(PlayerAddStat statType)
		{
			// Same labels for the add-stat enum. Unlisted values return null rather than an empty
			// string, and there is no B_Contact case.
			switch (statType)
			{
			case PlayerAddStat.P_Power: return GetString(900000);//"최대 구속";
			case PlayerAddStat.P_Control: return GetString(900001);//"제구력";
			case PlayerAddStat.P_Movement: return GetString(900002);//"구위";
			case PlayerAddStat.P_Speed: return GetString(900003);//"주력";
			case PlayerAddStat.P_Stamina: return GetString(900004);//"지구력";
			case PlayerAddStat.P_Spirits: return GetString(900005);//"정신력";
			case PlayerAddStat.P_Recovery: return GetString(900006);//"회복력";
			case PlayerAddStat.B_RContact: return GetString(900007);//"우타정확";
			case PlayerAddStat.B_LContact: return GetString(900008);//"좌타정확";
			case PlayerAddStat.B_Power: return GetString(900009);//"파워";
			case PlayerAddStat.B_Eye: return GetString(900010);//"선구안";
			case PlayerAddStat.B_Speed: return GetString(900011);//"수비 반경";
			case PlayerAddStat.B_Defense: return GetString(900012);//"수비 능력";
			case PlayerAddStat.B_Throw: return GetString(900013);//"송구";
			}
			return null;
		}

		public static string GetAddStatName(AddStatType statType)
		{
			// Uses a different contact label than the two enums above and gives each of the three
			// all-stat groups its own label. Unlisted values give an empty string.
			switch (statType)
			{
				case AddStatType.P_Power: return GetString(900000);
				case AddStatType.P_Control: return GetString(900001);
				case AddStatType.P_Movement: return GetString(900002);
				case AddStatType.P_Speed: return GetString(900003);
				case AddStatType.P_Stamina: return GetString(900004);
				case AddStatType.P_Spirits: return GetString(900005);
				case AddStatType.P_Recovery: return GetString(900006);
				case AddStatType.B_Contact: return GetString(929065);
				case AddStatType.B_Power: return GetString(900009);
				case AddStatType.B_BattingEye: return GetString(900010);
				case AddStatType.C_Speed: return GetString(900011);
				case AddStatType.C_Defense: return GetString(900012);
				case AddStatType.C_Throw: return GetString(900013);

                case AddStatType.B_AllStat: return GetString(900093);
                case AddStatType.P_AllStat: return GetString(900094);
                case AddStatType.C_AllStat: return GetString(900092);

				default: return string.Empty;
			}
		}

		public static string GetRecordName(UnitEnum.PlayerRecord recordType)
		{
			// Some records share a label: both steal records use one string ID, both game counts
			// use another, and the ball records reuse the batter labels. P_OpponentBat has no
			// label and returns an empty string.
			switch (recordType)
			{
			case UnitEnum.PlayerRecord.B_Game: return GetString(900100);//"게임수";
			case UnitEnum.PlayerRecord.B_Bat: return GetString(900101);//"타석";
			case UnitEnum.PlayerRecord.B_SacrificeHit: return GetString(900102);//"희생타";
			case UnitEnum.PlayerRecord.B_Hit1: return GetString(900103);//"1루타";
			case UnitEnum.PlayerRecord.B_Hit2: return GetString(900104);//"2루타";
			case UnitEnum.PlayerRecord.B_Hit3: return GetString(900105);//"3루타";
			case UnitEnum.PlayerRecord.B_Homerun: return GetString(900106);//"홈런";
			case UnitEnum.PlayerRecord.B_RBI: return GetString(900107);//"타점";
			case UnitEnum.PlayerRecord.B_Runs: return GetString(900108);//"득점";
			case UnitEnum.PlayerRecord.B_StrikeOut: return GetString(900109);//"삼진";
			case UnitEnum.PlayerRecord.B_Balls: return GetString(900110);//"볼넷";
			case UnitEnum.PlayerRecord.B_BallD: return GetString(900111);//"사구";
			case UnitEnum.PlayerRecord.B_StealTry: return GetString(900112);//"도루 시도";
			case UnitEnum.PlayerRecord.B_StealSuccess: return GetString(900112);//"도루";
			case UnitEnum.PlayerRecord.B_AB: return GetString(900113);//"타수";
			case UnitEnum.PlayerRecord.B_HIT: return GetString(900114);//"안타";        
			case UnitEnum.PlayerRecord.B_AVG: return GetString(900115);//"타율";
			case UnitEnum.PlayerRecord.B_OBP: return GetString(900116);//"출루율";
			case UnitEnum.PlayerRecord.B_SLG: return GetString(900117);//"장타율";
			case UnitEnum.PlayerRecord.B_OPS: return GetString(900118);//"OPS";     
			case UnitEnum.PlayerRecord.P_Game: return GetString(900100);//"게임수";
			case UnitEnum.PlayerRecord.P_Outs: return GetString(900119);//"이닝";
			case UnitEnum.PlayerRecord.P_Win: return GetString(900121);//"승";   
			case UnitEnum.PlayerRecord.P_Lose: return GetString(900123);//"패";   
			case UnitEnum.PlayerRecord.P_Save: return GetString(900124);//"세";   
			case UnitEnum.PlayerRecord.P_OpponentBat: return string.Empty;//"상대타자수";
			case UnitEnum.PlayerRecord.P_SacrificeHit: return GetString(900125);//"희생타 허용";
			case UnitEnum.PlayerRecord.P_PHit: return GetString(900126);//"안타 허용";
			case UnitEnum.PlayerRecord.P_PHomerun: return GetString(900127);//"홈런 허용";
			case UnitEnum.PlayerRecord.P_PRuns: return GetString(900128);//"실점";
			case UnitEnum.PlayerRecord.P_PStrikeOut: return GetString(900129);//"탈삼진";
			case UnitEnum.PlayerRecord.P_Balls: return GetString(900110);//"볼넷 허용";
			case UnitEnum.PlayerRecord.P_BallD: return GetString(900111);//"사사구 허용";
			case UnitEnum.PlayerRecord.P_QS: return GetString(900130);//"퀄리티 스타트";
			case UnitEnum.PlayerRecord.P_CG: return GetString(900131);//"완투";
			case UnitEnum.PlayerRecord.P_SHO: return GetString(900132);//"완봉";
			case UnitEnum.PlayerRecord.P_Inning: return GetString(900133);//"이닝";
			case UnitEnum.PlayerRecord.P_BSD: return GetString(900134);//"BS";
			case UnitEnum.PlayerRecord.P_ERA: return GetString(900135);//"방어율";
			case UnitEnum.PlayerRecord.P_OBA: return GetString(900136);//"피안타율";
			case UnitEnum.PlayerRecord.P_WHIP: return GetString(900137);//"WHIP";
			case UnitEnum.PlayerRecord.P_Hold: return GetString(900147);//"홀드";
			}
			return string.Empty;
		}

		public static int GetLevelupGivePoint(int nPlayerKindValue, int nLevelValue)
		{
			// Returns 0 when no row exists for the kind and level.
			var data = ManageLevelupGivePointTBL.GetData(nPlayerKindValue, nLevelValue);
			return (null == data) ? 0 : data.levelupGivePoint;
		}

		/// <summary>
		/// Both ends are inclusive: levels 3 to 5 add the points of levels 3, 4 and 5. When
		/// nCurLevel is above nNextLevel the loop never runs and the result is 0.
		/// </summary>
		public static int GetTotalLevelupGivePoint(int nPlayerKindValue, int nCurLevel, int nNextLevel)
		{
			int nTotalPoint = 0;
			for (int nLevel = nCurLevel; nLevel <= nNextLevel; nLevel++)
			{
				nTotalPoint += GetLevelupGivePoint(nPlayerKindValue, nLevel);
			}
			return nTotalPoint;
		}
		//로스터에 있는 팀 카드들 중  인챈트 가능한 카드 갯수를 반환합니다.
		public static int GetEnchantableCardCount()
		{
			// Counts all owned cards from GetPlayers, not only roster cards, that pass
			// CheckEnchantableCard. Each card is compared with every other card, so the work grows
			// with the square of the collection size.
			List<PlayerBase> pCheckData = new List<PlayerBase>();
			List<PlayerBase> pPlayerList = cardMgr.GetPlayers();

			for (int i = 0; i < pPlayerList.Count; i++)
			{
				if (CheckEnchantableCard(pPlayerList[i]))
				{
					pCheckData.Add(pPlayerList[i]);
				}
			}
			return pCheckData.Count;
		}

		//인챈트 가능한 카드 인지 판단합니다..
		public static bool CheckEnchantableCard(PlayerBase pBase)
		{
			// A pair qualifies only when both copies are below enchant 10. A card at enchant 10 or
			// above never qualifies, since its own level fails the test against every partner.
			foreach (PlayerBase p in cardMgr.GetPlayers())
			{
				//자기 자신은 제외합니다..
				if (pBase.uniqueID == p.uniqueID)
					continue;

				//같은 플레이어 ID ,하지만 memory 다름
				if (pBase.playerID == p.playerID)
				{
					//플레이어 두개 중 하나라도 인챈트 10강 이상이면 패스.
					if (10 <= pBase.playerEnchant || 10 <= p.playerEnchant)
					{
						//인챈트 10강 이상은 아예 고려 X
						continue;
					}
					else
					{
						//인챈트 10강 미만이면 가능
						return true;
					}
				}
			}
			return false;
		}

		public static bool IsCheckPlayerAwaken()
		{
			// The awaken badge needs at least two owned cards in the awaken range, counting cards
			// both in and out of rosters.
			int nCount = GetAwakenPlayerCount();
			return 2 <= nCount ? true : false;
		}

		public static int GetAwakenPlayerCount()
		{
			int count_Buff = 0;
			int count_Roter = 0;

			// The range is half-open: the minimum is included and the maximum excluded. With a
			// minimum of 10 and a maximum of 13, enchants 10, 11 and 12 count.
			int nStartEnchant = (int)ManageDefineTBL.GetData(ManageDefineType.AWAKEN_ENCHANT_BACE_MIN);
			int nEndEnchant = (int)ManageDefineTBL.GetData(ManageDefineType.AWAKEN_ENCHANT_BACE_MAX);
			// Cards outside rosters and cards in rosters are counted in two separate passes and
			// the counts are summed.
			foreach (PlayerBase player in cardMgr.GetNonRosterPlayers())
			{
				if (nStartEnchant <= player.playerEnchant && player.playerEnchant < nEndEnchant)
				{
					count_Buff++;
				}
			}

			foreach(PlayerBase player in cardMgr.GetRosterPlayers() )
			{
				if (nStartEnchant <= player.playerEnchant && player.playerEnchant < nEndEnchant)
				{
					count_Roter++;
				}
			}
			return count_Buff + count_Roter;
		}

		public static int GetLimitBreakPlayerCount()
		{
			int count_Buff = 0;
			int count_Roter = 0;

			// Uses the same two-pass count as GetAwakenPlayerCount, with IsCheckLimitBreak as the
			// test.
			foreach (PlayerBase player in cardMgr.GetNonRosterPlayers())
			{
				if (IsCheckLimitBreak(player))
				{
					count_Buff++;
				}
			}

			foreach (PlayerBase player in cardMgr.GetRosterPlayers())
			{
				if (IsCheckLimitBreak(player))
				{
					count_Roter++;
				}
			}

			return count_Buff + count_Roter;
		}
		/// <summary>
		/// A card below enchant 10 can never be limit-broken. It is excluded when its break value
		/// already matches its tier (enchant 10 with break 1, enchant 11 with break 2) or when its
		/// break value is 3 at any enchant. Examples: enchant 10 with break 0 gives true; enchant
		/// 11 with break 2 gives false; enchant 12 with break 2 gives true.
		/// </summary>
		public static bool IsCheckLimitBreak(PlayerBase pb)
		{
			if (pb.playerEnchant < 10)
			{
				return false;
			}

			if (pb.playerEnchant.Equals(10))
			{
				if (pb.breakValue.Equals(1))
				{
					return false;
				}
			}

			if (pb.playerEnchant.Equals(11))
			{
				if (pb.breakValue.Equals(2))
				{
					return false;
				}
			}

			if (pb.breakValue == 3)
			{
				return false;
			}

			return true;
		}
		public static bool IsCheckLimitBreak()
		{
			// True when any owned card, in a roster or not, can be limit-broken.
			int nCount = GetLimitBreakPlayerCount();
			return 0 < nCount ? true : false;
		}

		public static bool IsCheckPlayerDraft()
		{
			// The draft badge shows in create mode, in result mode, once the maximum number of
			// picks is reached, or during progress mode while tokenInfo.isTakeNomination is set.
			if (draftMgr.isCreateMode)
			{
				return true;
			}
			if (draftMgr.isResultMode || draftMgr.isMaxPick)
			{
				return true;
			}
			
			if (draftMgr.isProgressMode && draftMgr.tokenInfo.isTakeNomination)
			{
				return true;
			}
			return false;
		}

		public static bool IsCheckStaffUpgrade()
		{
			List<StaffBase> staffs = staffMgr.GetStaffs();
			// Returns true as soon as any staff member reports isAbleUpgrade.
			foreach (StaffBase staff in staffs)
			{
				if (staff.isAbleUpgrade)
					return true;
			}
			return false;
		}

		public static bool IsCheckStaffTranscent()
		{
			// Collects the staff that Staff.Utility accepts as transcend targets, then returns
			// true when some target has at least one valid material among all staff.
			List<StaffBase> staffs = staffMgr.GetStaffs();
			List<StaffBase> targetStaffs = new List<StaffBase>();
			foreach (StaffBase staff in staffs)
			{
				if (Staff.Utility.IsValidTranscentTarget(staff))
				{
					targetStaffs.Add(staff);
				}
			}

			if (0 < targetStaffs.Count)
			{
				foreach (StaffBase target in targetStaffs)
				{
					foreach (StaffBase material in staffs)
					{
						if (IsValidStaffTranscentMaterial(target))
							return true;
					}
				}
			}
			return false;
		}

		private static bool IsValidStaffTranscentMaterial(StaffBase target)
		{
			// Tests every staff member as a material for the target. A null target yields false.
			List<StaffBase> staffs = staffMgr.GetStaffs();
			List<StaffBase> materialStaffs = new List<StaffBase>();
			if (target != null)
			{
				foreach (StaffBase material in staffs)
				{
					if (Staff.Utility.IsValidTranscentMaterial(target, material))
						materialStaffs.Add(material);
				}
			}
			return 0 < materialStaffs.Count ? true : false;
		}

		private static bool IsEqurlsStaffBase(StaffBase dest, StaffBase src)
		{
			// Two staff are equal when both are non-null and share a unique ID.
			if (null != dest && null != src)
			{
				if (dest.uniqueID == src.uniqueID)
					return true;
			}

			return false;
		}
		

		public static void SetNoticeMarkData(NoticeType eType, int count)
		{
			// Replaces the stored count rather than adding to it. The mark is turned on only when
			// the stored count is positive, and it is set before CheckNoticeMark so the recheck
			// sees the new state.
			notiMarkMgr.SetNotiData(eType, count);
			bool activeValueForNoticeMark = false;
			if (0 < notiMarkMgr.GetNotiData(eType))
				activeValueForNoticeMark = true;
			notiMarkMgr.OnMarkState(eType, activeValueForNoticeMark);
			notiMarkMgr.CheckNoticeMark();
		}

		public static void SetNoticeMarkData(ClubNoticeType eType, int count)
		{
			// Club counterpart of the overload above, with the same replace-then-mark order.
			notiMarkMgr.SetNotiData(eType, count);
			bool activeValueForNoticeMark = false;
			if (0 < notiMarkMgr.GetNotiData(eType))
				activeValueForNoticeMark = true;
			notiMarkMgr.OnMarkState(eType, activeValueForNoticeMark);
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckNoticeMark_PlayerEnchantContents()
		{
			// Refreshes the enchant, awaken and limit-break marks in that order. Each of them
			// calls CheckNoticeMark itself.
			CheckNoticeMark_Enchant();
			CheckNoticeMark_PlayerAwaken();
			CheckNoticeMark_LimitBreak();
		}

		public static void CheckNoticeMark_Enchant()
		{
			// Stops at the first enchantable card. In the worst case every card is compared with
			// every other card.
			foreach (PlayerBase player in cardMgr.GetPlayers())
			{
				if (CheckEnchantableCard(player))
				{
					notiMarkMgr.OnMarkState(NoticeType.Enchant, true);
					notiMarkMgr.CheckNoticeMark();
					return;
				}
			}
			notiMarkMgr.OnMarkState(NoticeType.Enchant, false);
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckNoticeMark_PlayerAwaken()
		{
			notiMarkMgr.OnMarkState(NoticeType.PlayerAwaken, IsCheckPlayerAwaken());
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckNoticeMark_PlayerDraft()
		{
			notiMarkMgr.OnMarkState(NoticeType.PlayerDraft, IsCheckPlayerDraft());
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckNoticeMark_LimitBreak()
		{
			notiMarkMgr.OnMarkState(NoticeType.LimitBreak, IsCheckLimitBreak());
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckNoticeMark_Mail(int count)
		{
			// Counts here are deltas applied by CheckCondition, so 0 means "clear" and becomes the
			// negative of the stored count. Example: stored 4 gives delta -4, the stored total
			// becomes 0 and the mark goes off.
			if (count == 0)
				count = -1 * notiMarkMgr.GetNotiData(NoticeType.Mail);
		
			CheckCondition(NoticeType.Mail, count);
		}

		public static void CheckNoticeMark_Inventory(bool bActive = true)
		{
			// Sets the mark directly without touching any stored count.
			notiMarkMgr.OnMarkState(NoticeType.Inventory, bActive);
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckNoticeMark_Auction(int count)
		{
			// Adds count to the stored auction count. The mark shows while the total is positive.
			CheckCondition(NoticeType.Auction, count);
		}

		public static void CheckNoticeMark_DailyMission(int count, int addCount = 0)
		{
			// Unlike the delta helpers, this overwrites the stored count with count + addCount.
			notiMarkMgr.SetNotiData(NoticeType.DailyMission, count + addCount);
			bool actived = false;
			if (0 < notiMarkMgr.GetNotiData(NoticeType.DailyMission))
				actived = true;
			notiMarkMgr.OnMarkState(NoticeType.DailyMission, actived);
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckNoticeMark_NewDailyMission(int count)
		{
			// Same "0 clears" rule as the mail badge.
			if (count == 0)
				count = -1 * notiMarkMgr.GetNotiData(NoticeType.NewDailyMission);
	
			CheckCondition(NoticeType.NewDailyMission, count);
		}

		public static void CheckNoticeMark_Achievement(int count)
		{
			// Delta update through CheckCondition with no clearing rule, so 0 leaves the count
			// unchanged.
			CheckCondition(NoticeType.Achievement, count);
		}

		public static void CheckNoticeMark_StaffContents()
		{
			// Refreshes the upgrade mark, then the transcend mark.
			CheckNoticeMark_StaffUpgrade();
			CheckNoticeMark_StaffTranscent();
		}

		public static void CheckNoticeMark_StaffUpgrade()
		{
			notiMarkMgr.OnMarkState(NoticeType.StaffUpgrade, IsCheckStaffUpgrade());
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckNoticeMark_StaffTranscent()
		{
			notiMarkMgr.OnMarkState(NoticeType.StaffTranscent, IsCheckStaffTranscent());
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckNoticeMark_HallofFame(int count)
		{
			// Delta update through CheckCondition, as with achievements.
			CheckCondition(NoticeType.HallofFame, count);
		}

		public static void CheckNoticeMark_Collection()
		{
			// The mark follows CollectionManager.GetNotice directly.
			bool count = collectionMgr.GetNotice();

			notiMarkMgr.OnMarkState(NoticeType.Collection, count);
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckNoticeMark_Roulette()
		{
			// The mark is on while RouletteManager reports at least one free roulette.
			bool count = Singleton<RouletteManager>.Inst.freeRouletteCount > 0 ? true : false;

			notiMarkMgr.OnMarkState(NoticeType.Roulette, count);
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckNoticeMark_Friend(int count)
		{
			// Same "0 clears" rule as the mail badge.
			if (count == 0)
				count = -1 * notiMarkMgr.GetNotiData(NoticeType.Friend);

			CheckCondition(NoticeType.Friend, count);
		}

		public static void CheckCondition(NoticeType eType, int count)
		{
			// Applies count as a delta to the stored count. The mark shows only while the new
			// total is above zero; a negative delta larger than the stored count leaves a negative
			// total and the mark off.
			notiMarkMgr.SetNotiData(eType, notiMarkMgr.GetNotiData(eType) + count);
			bool activeValueForNoticeMark = false;
			if (0 < notiMarkMgr.GetNotiData(eType))
				activeValueForNoticeMark = true;
			notiMarkMgr.OnMarkState(eType, activeValueForNoticeMark);
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckCondition(ClubNoticeType eType, int count)
		{
			// Club counterpart of the delta update above.
			notiMarkMgr.SetNotiData(eType, notiMarkMgr.GetNotiData(eType) + count);
			bool activeValueForNoticeMark = false;
			if (0 < notiMarkMgr.GetNotiData(eType))
				activeValueForNoticeMark = true;
			notiMarkMgr.OnMarkState(eType, activeValueForNoticeMark);
			notiMarkMgr.CheckNoticeMark();
		}

		public static void CheckNoticeMark()
		{
			// Guards against a missing manager instance, unlike the other notice helpers.
			if (null != notiMarkMgr)
				notiMarkMgr.CheckNoticeMark();
		}
		
		public static void ClearNotiData()
		{
			// Returns without doing anything when no manager instance exists.
			if (null == notiMarkMgr) 
				return;

			// Steps through the integer values from Auction up to but not including Max, zeroing
			// each stored count. Mark states are not changed here.
			for (NoticeType eType = NoticeType.Auction; eType < NoticeType.Max; ++eType)
			{
				notiMarkMgr.SetNotiData(eType, 0);
			}
			
			// Zeroes every club notice count from ClubWeeklyMission up to Max in the same way.
			for (ClubNoticeType eType = ClubNoticeType.ClubWeeklyMission; eType < ClubNoticeType.Max; ++eType)
			{
				notiMarkMgr.SetNotiData(eType, 0);
			}
		}

		#region Player Comparison

		/// <summary>
		/// Sorts by overall descending (CompareByOverRall returns -1 for the higher card), then by
		/// enchant descending through swapped arguments, then by name ascending, then by unique ID
		/// descending. Example: two cards at overall 85 with enchant 3 and 5 put the enchant 5 card
		/// first.
		/// </summary>
		public static int GetMultiCompare(PlayerBase left, PlayerBase right)
		{
			int result = CompareByOverRall(left, right);
			if (0 == result) result = CompareByEnchant(right, left);
			if (0 == result) result = CompareByName(left, right);
			if (0 == result) result = CompareByUniqueID(right, left);
			return result;
		}

		public static int GetMultiCompareForEnchant(PlayerBase left, PlayerBase right)
		{
			// Groups copies of the same player by ascending player ID, with the highest overall
			// first within each group.
			int result = CompareByPlayerID(left, right);
			if (0 == result) result = CompareByOverRall(left, right);
			return result;
		}
		
		public static int GetAuctionCompare(PlayerBase left, PlayerBase right)
		{
			// 인첸트 > 이름 > 
			int result = CompareByEnchant(right, left);
			// Enchant runs descending. DesCompareByName with swapped arguments gives ascending
			// names, and team, position and unique ID then each run descending.
			if (0 == result) result = DesCompareByName(right, left);
			if (0 == result) result = CompareByTeam(right, left);
			if (0 == result) result = CompareByPosition(right, left);
			if (0 == result) result = CompareByUniqueID(right, left);
			return result;
		}
		
		public static string GetMoneyText(long nMoney, bool strikeout = false)
		{
			// n0 adds digit grouping with no decimals under the current culture. The strikeout
			// form wraps the text in the label markup [s]...[-].
			if (strikeout)
				return string.Format("[s]{0:n0}[-]", nMoney);
			else
				return string.Format("{0:n0}", nMoney);
		}
		
		public static E_GAME_MONEY GetMoneyCostType(int costType)
		{
			// Cost types 1 to 3 map to point, cash and mileage. Anything else returns eGM_MAX.
			switch (costType)
			{
				case 1: return E_GAME_MONEY.eGM_POINT;
				case 2: return E_GAME_MONEY.eGM_CASH;
				case 3: return E_GAME_MONEY.eGM_MILEAGE;
			}
			
			return E_GAME_MONEY.eGM_MAX;
		}

		public static bool SetGradeEmblemAtlas(UISprite uiImage, string iconName, UnitEnum.IconSize size = UnitEnum.IconSize.IconSize_64)
		{
			if (null != uiImage)
			{
				// For a non-empty name the sprite switches to the GredeEmblem atlas, with "_128"
				// appended for the 128 size. An empty name is still written to spriteName but
				// leaves the atlas unchanged. Returns false only for a null sprite.
				if (!string.IsNullOrEmpty(iconName))
				{
					uiImage.atlas = GetUIAtlas("GredeEmblem");
					uiImage.spriteName = string.Format("{0}{1}", iconName ,(size == UnitEnum.IconSize.IconSize_128 ? "_128" : string.Empty));
	
					uiImage.MarkAsChanged();
				}
				uiImage.spriteName = string.Format("{0}{1}", iconName, (size == UnitEnum.IconSize.IconSize_128 ? "_128" : string.Empty));
				return true;
			}
			return false;
		}

		public static bool SetEventEmblemAtlas(UISprite uiImage, string iconName)
		{
			if (null != uiImage)
			{
				// Same pattern as the grade emblem. It also resizes the sprite to its source pixel
				// size through MakePixelPerfect.
				if (!string.IsNullOrEmpty(iconName))
				{
					uiImage.atlas = GetUIAtlas("EventEmblem");
					uiImage.spriteName = iconName;

					uiImage.MarkAsChanged();
					uiImage.MakePixelPerfect();
				}
				uiImage.spriteName = iconName;
				return true;
			}
			return false;
		}

		public static bool SetMissionPackageEmblemAtlas(UISprite uiImage, string iconName)
		{
			if (null != uiImage)
			{
				// Same pattern using the A_MissionPackage atlas, with no resizing.
				if (!string.IsNullOrEmpty(iconName))
                {
                    uiImage.atlas = GetUIAtlas("A_MissionPackage");
                    uiImage.spriteName = iconName;

                    uiImage.MarkAsChanged();
                }
				uiImage.spriteName = iconName;
				return true;
			}
			return false;
		}
		
		public static UIAtlas GetUIAtlas(string atlasName)
		{
			// Loads the named atlas prefab on each call and returns null when it is missing.
			GameObject rscObject = AssetLoader.LoadAsset<GameObject>("UIAtlas", atlasName);
			if (null == rscObject) return null;
			return rscObject.GetComponent<UIAtlas>();
		}

		public static UIColor GetColorByRankBG(int rank)
		{
			// Ranks 1 to 3 get their own background colors. Any other rank gets Color_08.
			if (rank == 3)
			{
				return new UIColor(132, 68, 53);
			}
			else if (rank == 2)
			{
				return CustomColor.Color_04;
			}
			else if (rank == 1)
			{
				return new UIColor(170, 141, 83);
			}
			return CustomColor.Color_08;
		}

		// Filter ------------------------------------------
		public static List<T> Filter<T>(List<T> lst, Filtering<T> filter)
		{
			// Keeps the items the predicate accepts, in their original order. Returns null rather
			// than an empty list when nothing passes, so callers must check for null.
			List<T> filterList = new List<T>();
			
			for (int i = 0; i < lst.Count; ++i)
			{
				bool bFilter = filter(lst[i]);
				if (bFilter)
				{
					filterList.Add(lst[i]);
				}
			}
			
			return (0 < filterList.Count) ? filterList : null;
		}

		/// <summary>
		/// Splits seconds into days, hours, minutes and seconds. Each unit is added only when the
		/// remainder is strictly greater than it. Example: 90061 gives 1 day, 1 hour, 1 minute and
		/// 1 second. An exact unit carries down: 3600 is not above 3600, so it shows as 60 minutes,
		/// and 60 shows as 60 seconds. Every part is followed by a space.
		/// </summary>
		public static string ToTimeString(int totalSec)
		{
			StringBuilder sb = new StringBuilder();
			
			int sec = totalSec;
			
			if (86400 < sec)
			{		// DAY
				int day = sec / 86400;
				sec %= 86400;
				sb.Append(GetStringFormat(900427, day)).Append(" ");
			}
			
			if (3600 < sec)
			{		// HOUR
				int hour = sec / 3600;
				sec %= 3600;
				sb.Append(GetStringFormat(900428, hour)).Append(" ");
			}
			
			if (60 < sec)
			{		// MINUTE
				int min = sec / 60;
				sec %= 60;
				sb.Append(GetStringFormat(900429, min)).Append(" ");
			}
			
			if (0 < sec)
			{		// SEC
				sb.Append(GetStringFormat(900430, sec)).Append(" ");
			}

			// Zero or negative input adds nothing above, so the zero-second text is used.
			if (0 >= sb.Length)
			{
				sb.Append(GetStringFormat(900430, 0)).Append(" ");
			}
			
			return (0 < sb.Length) ? sb.ToString() : null;
		}

        public static string ToExpireTimerStringStyle2(ref ExpireTimer timer)
        {
            string ret = string.Empty;

            // Shows at most two units, starting from the largest nonzero one: days and hours,
            // hours and minutes, minutes and seconds, or seconds alone. Negative seconds with all
            // larger units at zero leave an empty string.
            if (timer.days > 0)
            {
                // 남은 일 / 남은 시간
                ret = GetStringFormat(912006, timer.days, timer.hours);
            }
            else if (timer.hours > 0)
            {
                // 남은 시간 / 남은 분
                ret = $"{GetStringFormat(912007, timer.hours)} {GetStringFormat(912005, timer.minutes)}";                
            }
            else if (timer.minutes > 0)
            {
                // 남은 분 / 남은 초
                ret = $"{GetStringFormat(912005, timer.minutes)} {GetStringFormat(912004, timer.seconds)}";                
            }
            else if (timer.seconds >= 0)
            {
                // 남은 초
                ret = $"{GetStringFormat(912004, timer.seconds)}";
            }

            return ret;
        }

        public static string ToExpireTimerString(ref ExpireTimer timer)
		{
			// totalSeconds is cast to int before formatting.
			return ToExpireTimerString((int)timer.totalSeconds);
		}
		
		public static string ToExpireTimerString(int totalSec)
		{
			StringBuilder sb = new StringBuilder();
			
			int sec = totalSec;
			
			// Unlike ToTimeString, every unit test compares the original totalSec rather than the
			// remainder, so smaller units appear even when they are 0. Example: 86401 gives 1 day,
			// 0 hours, 0 minutes and 1 second, and 3600 gives 60 minutes and 0 seconds. Zero or
			// negative input gives the zero-second text.
			if (86400 < totalSec)
			{		// DAY
				int day = sec / 86400;
				sec %= 86400;
				sb.Append(GetStringFormat(900427, day)).Append(" ");
			}
			
			if (3600 < totalSec)
			{		// HOUR
				int hour = sec / 3600;
				sec %= 3600;
				sb.Append(GetStringFormat(900428, hour)).Append(" ");
			}
			
			if (60 < totalSec)
			{		// MINUTE
				int min = sec / 60;
				sec %= 60;
				sb.Append(GetStringFormat(900429, min)).Append(" ");
			}
			
			if (0 < totalSec)
			{		// SEC
				sb.Append(GetStringFormat(900430, sec)).Append(" ");
            }
            else
            {
                sb.Append(GetStringFormat(900430, 0)).Append(" ");
            }
			
			return (0 < sb.Length) ? sb.ToString() : null;
		}

		public static string GetGradeRating(int value)
		{
			// Looks up the pitch color table and returns its grade text, or an empty string when
			// no row exists.
			PlayerDefinePitchGradeData grade = PlayerDefinePitchColorTBL.GetData(value);
			if (grade != null)
				return grade.grade;
			return string.Empty;
		}

		public static string GetPositionGrade(int value)
		{
			// Same lookup in the position color table.
			PlayerDefinePositionGradeData grade = PlayerDefinePositionColorTBL.GetData(value);
			if (grade != null)
				return grade.grade;
			return string.Empty;
		}


		// Icon ------------------------------------------
		public static Texture2D GetItemIcon(int nItemUID)
		{
			ItemTBLData pData = ItemTBL.GetData(nItemUID);
			// Resolves the item's icon name, then loads it through the string overload. Returns
			// null for an unknown item.
			return (null == pData) ? null : GetItemIcon(pData.itemIcon);
		}
		
		public static Texture2D GetItemIcon(string strIconName)
		{
			if (string.IsNullOrEmpty(strIconName)) return null;
			// Loads from the Texture/Icon/ folder. An empty name returns null without loading.
			return AssetLoader.LoadAsset<Texture2D>(string.Format("Texture/Icon/{0}", strIconName));
		}
		
		// TeamDeck ------------------------------------------------------
		public static string GetTeamDeckGrade(TeamDeck.Grade grade)
		{
			// Produces "CLASS_" followed by the enum member's name.
			return string.Format("CLASS_{0}", grade.ToString());
		}

		// Number Format Converter ------------------------------------------------------

		/// precision : 10^(값)*100 이런 형식
		public static string GetPercentString(float value, int precision = 0)
		{
			string str = string.Empty;
			// Truncates rather than rounds. Example: 0.12345 with precision 1 becomes 123.45, then
			// 123, then 12.3, shown as "12.3%". Negative values truncate toward zero.
			float pv = value * (float)Math.Pow(10, precision) * 100;
			int iv = (int)pv;
			double ipv = Math.Pow(10, (-precision));
            double out_v = iv * ipv;
			string format = "{0:F" + precision.ToString() + "}%";
			str = string.Format(format, out_v);

			return (str);
		}

		/// precision : 10^(값)*100 이런 형식
		public static string GetPercentString(int minValue, int maxValue, int precision = 0)
		{
			string str = string.Empty;
            // The ratio is clamped to 0..1 first, so 150 of 100 shows "100%". Example: 1 of 3 with
            // precision 2 becomes 3333.33, then 3333, shown as "33.33%".
            double pv = Mathf.Clamp01((float)minValue / maxValue);
            pv *= Math.Pow(10, precision) * 100;

            int iv = (int)(pv);
            double ipv = Math.Pow(10, (-precision));
            double out_v = iv * ipv;
			string format = "{0:F" + precision.ToString() + "}%";
			str = string.Format(format, out_v);

			return (str);
		}

		public static IRecord GetRecord(bool isBatter)
		{
			// Reads the running match: the attacking team's current batter, or the defending
			// team's pitcher.
			Match.GameManager gm = Match.Instance.gameMgr;
			if (isBatter)
			{
				return GetRecord(gm.attackTeam.curBatter);
			}
			else
			{
				return GetRecord(gm.defenseTeam.pitcher);
			}
		}

		public static IRecord GetRecord(Match.Player player)
		{
			Match.GameManager gm = Match.Instance.gameMgr;
			// Season, Versus and ClubOccupy use totalRec, except in all-star games, where the
			// record is picked by the player's role. Homerun mode wraps the card in a new
			// RealRecord on every call. All other modes use the role-specific record.
			switch (Match.Instance.gameMode)
			{
			case Match.GameMode.Season:
			case Match.GameMode.Versus:
			case Match.GameMode.ClubOccupy:
				if (!gm.isAllStar)
					return (player.totalRec);
				else
				{
					if (!player.isPitcher)
						return (player.sBatterRec);
					else
						return (player.sPitcherRec);
				}

			case Match.GameMode.HomerunMode:
				RealRecord crecord = new RealRecord (player.playerBase);
				return (crecord);

            default:
				if (!player.isPitcher)
					return (player.sBatterRec);
				else
				    return (player.sPitcherRec);
			}
		}

		public static string GetRecordUnitValue(int recVal)
		{
			// With a unit row, the value is divided by unitValue using integer division and placed
			// in the unit's string; for example, 25000 with unitValue 10000 shows 2. Without a
			// row, the raw value is shown with digit grouping.
			RecordUnitData pData = RecordUnitDefineTBL.GetData(recVal);
			if (null != pData)
			{
				return Utility.GetStringFormat(pData.stringID, Utility.GetMoneyText(recVal / pData.unitValue));
			}
			return Utility.GetMoneyText(recVal);
		}

		/// rosterMgr

		public static bool IsValidRoster(int roster)
		{
			return rosterMgr.IsValidRoster(roster);
		}

		/// <summary>
		/// For rosters 1 and 2, returns the other roster if it is valid. Trace from 1: the target
		/// is set to 2; if 2 is invalid, curRoster becomes 2 and the next pass sets the target to
		/// 1, which equals the source, so the loop ends and returns 1.
		/// </summary>
		public static int GetChangeRoster(int curRoster)
		{
			int sourceRosterNo = curRoster;

			int newRosterNo = curRoster + 1;
			while (sourceRosterNo != newRosterNo)
			{
				switch (curRoster)
				{
				case 1:
					newRosterNo = 2;
					break;

				case 2:
					newRosterNo = 1;
					break;
				}

				if (!IsValidRoster(newRosterNo))
				{
					curRoster = newRosterNo;
					continue;
				}

				return newRosterNo;
			}
			return sourceRosterNo;
		}

		public static string GetRosterBarName(int roster)
		{
			// Roster 1 uses the "_ON" sprite while a second roster is valid. Rosters other than 1
			// and 2 give "--".
			switch (roster)
			{
			case 1:        return (isRosterAdd ? "ROSTER_A_ON" : "ROSTER_A");
			case 2:    return "ROSTER_B";
			}
			return "--";
		}

		public static string GetRosterHorizonName(int roster)
		{
			switch (roster)
			{
			// Roster 1 has two horizontal button sprites chosen by isRosterAdd, and roster 2 has
			// one.
			case 1:		return (isRosterAdd ? "BTN_ROSTER_A_4" : "BTN_ROSTER_A_3");
			case 2:	return "BTN_ROSTER_B_1";
			}
			return "--";
		}

		public static string GetRosterVerticalName(int roster)
		{
			switch (roster)
			{
			// Vertical counterpart of the horizontal button names.
			case 1:        return (isRosterAdd ? "BTN_ROSTER_A_2" : "BTN_ROSTER_A_1");
			case 2:    return "BTN_ROSTER_B";
			}
			return "--";
		}

		public static long GetRosterPrice(int roster)
		{
			// Adds up the stored price of every card in the roster. The sum is a long, the same
			// type as the card price.
			List<PlayerBase> lst = cardMgr.GetRosterPlayers(roster);
			long price = 0;
			foreach (PlayerBase pb in lst)
			{
				price += pb.price;
			}
			return price;
		}
		public static int GetUniformSpecID(int itemID)
		{
			// Follows item to itemEffectValue to uniform buff row and returns that buff's UniqueID
			// as the spec ID. Any miss, or a non-positive item ID, returns 0.
			ItemTBLData itemData = (0 < itemID) ? ItemTBL.GetData(itemID) : null;
			if (null == itemData) return 0;
			
			UniformBuffData itemEffInfo = ManageUniformSpecTBL.GetBuffInfo(itemData.itemEffectValue);
			if (null == itemEffInfo) return 0;
			return itemEffInfo.UniqueID;
		}
		public static int GetGameUniformID(FieldType fieldType, int specID)
		{
			int nUniformID = 0;
			// A spec ID of 0 or less returns 0 without logging. A positive spec that yields no
			// uniform logs an error and still returns 0.
			if (0 < specID)
			{
				UniformBuffData buffData = ManageUniformSpecTBL.GetBuffInfo(specID);
				if (null != buffData)
				{
					switch (fieldType)
					{
					case FieldType.Away: nUniformID = buffData.AwayUniformID; break;
					case FieldType.Home: nUniformID = buffData.HomeUniformID; break;
					}
				}
				if (0 >= nUniformID)
				{
					Debug.LogErrorFormat("[ERRROR] GetUniformID  : {0}, {1}, {2}", specID, fieldType, nUniformID);
				}
			}
			return nUniformID;
		}
		public static int GetGameUniformID(FieldType fieldType, int specID, int teamID)
		{
			int nUniformID = GetGameUniformID(fieldType, specID);
			// When the spec gives no uniform, the team's uniform array is used instead, indexed by
			// the numeric FieldType value, so that enum's order must match the array.
			if(0 >= nUniformID)
			{
				// 지정된선수카드특성이없음. 팀을 기준으로결정
				TeamListData teamData = TeamListTBL.GetData(teamID);
				if(null != teamData)
				{
					nUniformID = teamData.teamUniform[(int)fieldType];
				}
			}
			return nUniformID;
		}
		public static void SetUniformBuff(Match.TeamInfo teamInfo)
		{
			// Gives every player card of the match team the team's single uniform ID.
			foreach (PlayerBase playerBase in teamInfo.players)
			{
				playerBase.SetUniformState(teamInfo.teamUniformID);
			}
		}
		public static void RefreshUniformToRoster(Roster roster)
		{
			if (null == roster)
				return;
			ItemData itemData = itemMgr.GetUniformItemByRosterNo(roster.rosterNo);
			// The roster's uniform item is applied only while it exists and has not expired.
			// Otherwise the roster gets 0.
			if (null != itemData && false == itemData.isExpire)
			{
				roster.ApplyTeamUniform(itemData.nItemID);
			}
			else
			{
				roster.ApplyTeamUniform(0);
			}
		}
		public static void RefreshUniformToRoster(int rosterNo)
		{
			RefreshUniformToRoster(Singleton<RosterManager>.Inst.FindRoster(rosterNo));
		}
		public static void RefreshUniformToRosterAll()
		{
			// Does nothing until RosterManager is valid, then goes through every roster by index.
			if (false == rosterMgr.isValid)
				return;
			for (int index = 0; index < rosterMgr.rosterCount; ++index)
			{
				RefreshUniformToRoster(rosterMgr[index]);
			}
		}
		public static TeamDeck.IDs GetRosterTeamDeckID(int rosterNo)
		{
			Roster roster = rosterMgr.FindRoster(rosterNo);
			// An unknown roster gets a default-constructed IDs value instead of null.
			return (null != roster) ? roster.teamDeckIDs : new TeamDeck.IDs();
		}

		public static string GetTeamDeckName(int rosterNo, bool nextLine = false)
		{
			return GetTeamDeckName(rosterMgr.FindRoster(rosterNo), nextLine);
		}

		public static string GetTeamDeckName(Roster roster, bool nextLine = false)
		{
			if (null == roster) return string.Empty;
			return GetTeamDeckName(roster.teamDeckIDs, nextLine);
		}
		
		public static string GetTeamDeckName(IDs teamDeckIDs, bool nextLine = false)
		{
			// Returns empty when the IDs as a whole are invalid. Otherwise the valid parts are
			// joined in the fixed order year, team, kind, enchant.
			if (!teamDeckIDs.isValid)
				return string.Empty;

			StringBuilder sb = new StringBuilder();
			sb.Length = 0;
			int count = 0;
			if (teamDeckIDs.isYearValid)
			{
				AppendByTeamDeckStrings(teamDeckIDs.yearID, sb, ref count);
			}
			if (teamDeckIDs.isTeamValid)
			{
				AppendByTeamDeckStrings(teamDeckIDs.teamID, sb, ref count);
			}
			if (teamDeckIDs.isKindValid)
			{
				AppendByTeamDeckStrings(teamDeckIDs.kindID, sb, ref count);
			}
			if (teamDeckIDs.isEnchantValid)
			{
				AppendByTeamDeckStrings(teamDeckIDs.enchantID, sb, ref count, nextLine);
			}
			return sb.ToString();
		}

		/// <summary>
		/// count records how many names are already written, so a separator goes only between
		/// names. When nextLine is set and three names are present, the next name starts on a new
		/// line instead of after a space; only the enchant part passes nextLine. A deck ID with no
		/// row adds nothing and leaves count unchanged.
		/// </summary>
		private static void AppendByTeamDeckStrings(int teamDeckID, StringBuilder sb, ref int count, bool nextLine = false)
		{
			TeamDeckData teamDeckData = TeamDeck.Utility.FindTeamDeck(teamDeckID);
			if (null != teamDeckData)
			{
				if (0 < count)
				{
					if (count == 3 && nextLine)
					{
						sb.Append(Environment.NewLine);
					}
					else
					{
						sb.Append(" ");
					}
				}
				sb.Append(GetString(teamDeckData.stringNo));
				++count;
			}
		}

		// 상점
		public static bool IsMarketPlayerListItem(int itemUID)
		{
			if (0 == itemUID) return false;
			ItemTBLData itemData = ItemTBL.GetData(itemUID);
			if (null == itemData) return false;
			
			// Team-select card packs are checked recursively: every item in the pack's team list
			// must itself pass, and an empty or missing list fails.
			if (itemData.IsSelectTeamCardPack())
			{
				List<RuleTeamItemData> lst = RuleTeamItemListTBL.GetDataList(itemData.itemEffectValue);
				if (null == lst || 0 == lst.Count)
					return false;
				foreach (var data in lst)
				{
					if (false == IsMarketPlayerListItem(data.itemID))
						return false;
				}
				return true;
			}
			else
			{
				// Other items need a valid market-top row whose two type keys find a non-empty
				// player list.
				RulePlayerMarketTopData pMarketTop = RulePlayerMarketTopTBL.GetData(itemData.itemEffectValue);
				if (null == pMarketTop || !pMarketTop.isValid)
					return false;
				
				List<RulePlayerMarketListData> lst = RulePlayerMarketListTBL.GetData(pMarketTop.topType1, pMarketTop.topType2);
				if (null == lst)
					return false;
				return (0 < lst.Count) ? true : false;
			}
		}
		public static bool IsRosterPlayerListItem(int itemUID)
		{
			if (0 == itemUID) return false;
			ItemTBLData itemData = ItemTBL.GetData(itemUID);
			if (null == itemData) return false;
			
			// Uses the same recursive rule as the market check for team-select packs.
			if (itemData.IsSelectTeamCardPack())
			{
				List<RuleTeamItemData> lst = RuleTeamItemListTBL.GetDataList(itemData.itemEffectValue);
				if (null == lst || 0 == lst.Count)
					return false;
				foreach (var data in lst)
				{
					if (false == IsRosterPlayerListItem(data.itemID))
						return false;
				}
				return true;
			}
			else
			{
				// A non-pack item only needs a valid roster rule row.
				RuleRosterData pRosterData = RuleRosterTBL.GetData(itemData.itemEffectValue);
				if (null == pRosterData || !pRosterData.isValid())
					return false;
				
				return true;
			}
		}
		public static bool GetMarketPlayerList(int itemUID, out List<PlayerBase> players)
		{
			// players stays null on every early failure and becomes a list only once the market
			// list is known to be non-empty.
			players = null;
			if (0 == itemUID) return false;
			ItemTBLData itemData = ItemTBL.GetData(itemUID);
			if (null == itemData) return false;

			RulePlayerMarketTopData pMarketTop = RulePlayerMarketTopTBL.GetData(itemData.itemEffectValue);
			if (null == pMarketTop || !pMarketTop.isValid)
				return false;
			
			List<RulePlayerMarketListData> lst = RulePlayerMarketListTBL.GetData(pMarketTop.topType1, pMarketTop.topType2);
			if (null == lst || 0 == lst.Count)
				return false;

            
            players = new List<PlayerBase>();

			foreach (var data in lst)
			{
				// Builds a preview card for each listed player UID, always passing 1 and 0 as the
				// other two BuildNewCard arguments.
				PlayerBase pPlayer = PlayerFactory.BuildNewCard(data.playerUID, 1, 0);
                players.Add(pPlayer);
			}
			return true;
		}
		public static bool GetRosterPlayerList(int itemUID, out List<PlayerBase> players)
		{
			players = null;
			if (0 == itemUID) return false;
			ItemTBLData itemData = ItemTBL.GetData(itemUID);
			if (null == itemData) return false;
			players = new List<PlayerBase>();
			// Reads roster rule rows from index 0 up to 99 and stops at the first missing or
			// invalid one. An item with no rows still returns true with an empty list.
			for (int i = 0; i < 100; ++i)
			{
				RuleRosterData pRosterData = RuleRosterTBL.GetData(itemData.itemEffectValue, i);
				if (null != pRosterData && pRosterData.isValid())
				{
					for (int j = 0; j < pRosterData.playerCount; ++j)
					{
						PlayerBase pPlayer = PlayerFactory.BuildNewCard(pRosterData.playerID[j], 1, 0);
                        players.Add(pPlayer);
					}
				}
				else
				{
					break;
				}
			}
			return true;
		}
		public static bool IsShopPackageOptionProduct(int itemUID)
		{
			RulePlayerOptionData pData = null;
			// An item counts as an option product exactly when GetShopPackageOptionData succeeds.
			return GetShopPackageOptionData(itemUID, out pData);
		}
		public static bool GetShopPackageOptionData(int itemUID, out RulePlayerOptionData data)
		{
			// data starts as a new object, so the early returns for ID 0 or an unknown item still
			// give a non-null out value. After the table lookup it holds whatever the table
			// returns.
			data = new RulePlayerOptionData();
			if(0 == itemUID) return false;
			ItemTBLData pItemData = ItemTBL.GetData(itemUID);
			if (null == pItemData) return false;

			// Requires the OptionCardPack effect category and a row with a positive optionType.
			if (pItemData.effectCategory != ITEM_EFFECT_CATEGORY.OptionCardPack) return false;
			data = RulePlayerOptionTBL.GetData(pItemData.itemEffectValue);
			if (null == data) return false;
			if (0 >= data.optionType) return false;
			return true;
		}

        public static byte[] GetShopPackageOptionSalePer(int itemUID)
        {
            // Holds four sale values in the order league, division, position, overall. All four
            // stay 0 when the item is not an option product.
            byte[] arraySalePer = new byte[4];
            RulePlayerOptionData dataShopPackageOption = null;

            bool ret = GetShopPackageOptionData(itemUID, out dataShopPackageOption);

            if ( !ret )
            {
                return arraySalePer;
            }

            arraySalePer[0] = dataShopPackageOption.leagueSale ;
            arraySalePer[1] = dataShopPackageOption.divisionSale;
            arraySalePer[2] = dataShopPackageOption.positionSale;
            arraySalePer[3] = dataShopPackageOption.overallSale;
            
            return arraySalePer;
        }

		public static bool GetShopPackageOptionList(byte optionType, out RulePlayerOptionListData data)
		{
			data = RulePlayerOptionListTBL.GetData(optionType);
			if (null == data) return false;
			return true;
		}
		public static bool GetShopPackageOptionListByFilter(byte optionType, int filterType, out List<RulePlayerOptionListData.OptionFilterInfo> lst)
		{
			// lst is created first, so it is empty rather than null on every false return.
			lst = new List<RulePlayerOptionListData.OptionFilterInfo>();
			RulePlayerOptionListData data = null;
			if (!GetShopPackageOptionList(optionType, out data))
				return false;

			if (null == data) return false;
			// Keeps the entries that match filterType, in table order. Returns false when none
			// match.
			foreach (var info in data.filterInfoList)
			{
				if (info.filterType == filterType)
					lst.Add(info);
			}
			if (0 == lst.Count) return false;

			return true;
		}
		
		public static long GetShopPackageOptionCost(byte optionType, int filterType, int index)
		{
			List<RulePlayerOptionListData.OptionFilterInfo> lst = null;
			GetShopPackageOptionListByFilter(optionType, filterType, out lst);
			// index is 1-based: 1 picks the first matching entry, and 0 or any index past the end
			// returns 0.
			if (0 < index && index <= lst.Count)
				return lst[index - 1].optionCost;
			return 0;
		}

		public static long GetShopPackageOptionRealCost(byte optionType, int filterType, int index)
		{
			List<RulePlayerOptionListData.OptionFilterInfo> lst = null;
			GetShopPackageOptionListByFilter(optionType, filterType, out lst);

			if (0 < index && index <= lst.Count)
			{
				// Prefers optionRealCost and falls back to optionCost when the real cost is 0.
				return lst[index - 1].optionRealCost != 0 ? lst[index - 1].optionRealCost : lst[index - 1].optionCost;
			}
			return 0;
		}

		public static long GetRealCostByIsSale(byte optionType, int filterType, int index)
		{
			List<RulePlayerOptionListData.OptionFilterInfo> lst = null;
			GetShopPackageOptionListByFilter(optionType, filterType, out lst);

			if (0 < index && index <= lst.Count)
			{
				// Returns optionRealCost as stored, including 0, so callers can tell whether a
				// separate real cost is set.
				return lst[index - 1].optionRealCost;
			}
			return 0;
		}
		
		public static string GetShopPackageOptionText(byte optionType, int filterType, int index)
		{
			List<RulePlayerOptionListData.OptionFilterInfo> lst = null;
			GetShopPackageOptionListByFilter(optionType, filterType, out lst);
			// For the TEAM_RECORD filter, the text is a template filled with the entry's two
			// option values. Other filters use the entry's own string ID. index is 1-based.
			if (filterType == (int)ShopPackageDefine.FILTER_TYPE.TEAM_RECORD)
			{
				return GetStringFormat(936453, lst[index - 1].optionValue1, lst[index - 1].optionValue2);
			}
			else
			{
				if (0 < index && index <= lst.Count)
				{
					int optionStringID = lst[index - 1].optionStringID;
					return GetString(optionStringID);
				}
			}
			return string.Empty;
		}
		
		// Sorting: Player
		public static int CompareByPlayerID(PlayerBase left, PlayerBase right)
		{
			// Ascending by player ID.
			if (left.playerID > right.playerID) return 1;		// Down
			if (left.playerID < right.playerID) return -1;		// Up
			return 0;
		}

		public static int CompareByTeam(PlayerBase left, PlayerBase right)
		{
			if (left.teamNo > right.teamNo) return 1;		// Down
			if (left.teamNo < right.teamNo) return -1;		// Up
			return 0;
		}

		public static int CompareByYear(PlayerBase left, PlayerBase right)
		{
			if (left.year > right.year) return 1;			// Down
			if (left.year < right.year) return -1;			// Up
			return 0;
		}

		public static int CompareByName(PlayerBase left, PlayerBase right)
		{
			// Culture-sensitive string.Compare, ascending by name.
			return string.Compare(left.name, right.name);
		}
		public static int DesCompareByName(PlayerBase left, PlayerBase right)
		{
			// Descending by name, obtained by swapping the operands.
			return string.Compare(right.name, left.name);
		}
		public static int CompareByOverRall(PlayerBase left, PlayerBase right)
		{
			// The higher overall sorts first.
			if (left.overall > right.overall) return -1;	// Down
			if (left.overall < right.overall) return 1;		// Up
			return 0;
		}
		public static int CompareByOverRall_Down(PlayerBase left, PlayerBase right)
		{
			// Opposite of CompareByOverRall: the lower overall sorts first.
			if (left.overall < right.overall) return -1;	// Down
			if (left.overall > right.overall) return 1;		// Up
			return 0;
		}
		
		public static int CompareByEnchant(PlayerBase left, PlayerBase right)
		{
			// Ascending by enchant level. Callers get descending order by swapping the arguments.
			if (left.playerEnchant > right.playerEnchant) return 1;
			if (left.playerEnchant < right.playerEnchant) return -1;
			return 0;
		}

		public static int CompareByLevel(PlayerBase left, PlayerBase right)
		{
			if (left.playerLevel > right.playerLevel) return 1;
			if (left.playerLevel < right.playerLevel) return -1;
			return 0;
		}

		public static int CompareByPosition(PlayerBase left, PlayerBase right)
		{
			if (left.position > right.position) return 1;
			if (left.position < right.position) return -1;
			return 0;
		}

		public static int CompareByRecharter(PlayerBase left, PlayerBase right)
		{
			if (left.remainRecharter > right.remainRecharter) return 1; // Down
			if (left.remainRecharter < right.remainRecharter) return -1;// Up
			return 0;
		}

		public static int CompareByTranning(PlayerBase left, PlayerBase right)
		{
			if (left.trainingPoint > right.trainingPoint) return 1; // Down
			if (left.trainingPoint < right.trainingPoint) return -1;// Up
			return 0;
		}

		public static int CompareByRoster(PlayerBase left, PlayerBase right)
		{
			// Compares the raw roster flag bits, and the larger value sorts first.
			uint leftValue = left.rosterFlag.value;
			uint rightValue = right.rosterFlag.value;
			if (leftValue < rightValue) return 1;					// Down
			if (leftValue > rightValue) return -1;					// Up
			return 0;
		}

		public static int CompareByLocked(PlayerBase left, PlayerBase right)
		{
			// Unlocked cards sort before locked ones.
			if (left.isLock == right.isLock) return 0;
			return left.isLock ? 1 : -1;
		}

		public static int CompareByUniqueID(PlayerBase left, PlayerBase right)
		{
			if (left.uniqueID > right.uniqueID) return 1;
			if (left.uniqueID < right.uniqueID) return -1;
			return 0;
		}
		
		public static int CompareByPrice(PlayerBase left, PlayerBase right)
		{
			// The higher price sorts first.
			if (left.price < right.price) return 1;
			if (left.price > right.price) return -1;
			return 0;
		}

		public static int CompareToBatterIndex(PlayerBase left, PlayerBase right)
		{
			if (left.batterIndex > right.batterIndex) return 1;
			if (left.batterIndex < right.batterIndex) return -1;
			return 0;
		}

		public static int CompareToPitcherIndex(PlayerBase left, PlayerBase right)
		{
			if (left.pitcherIndex > right.pitcherIndex) return 1;
			if (left.pitcherIndex < right.pitcherIndex) return -1;
			return 0;
		}

		public static int CompareBatterContact(PlayerBase left, PlayerBase right)
		{
			// Higher contact sorts first. GetContactStat may be called up to four times per
			// comparison.
			if (left.GetContactStat() > right.GetContactStat()) return -1;		// Down
			if (left.GetContactStat() < right.GetContactStat()) return 1;		// Up
			return 0;
		}

		public static int CompareBatterRContact(PlayerBase left, PlayerBase right)
		{
			// This and each stat comparer below order the higher stat value first.
			if (left.GetStat(PlayerAddStat.B_RContact) > right.GetStat(PlayerAddStat.B_RContact)) return -1;		// Down
			if (left.GetStat(PlayerAddStat.B_RContact) < right.GetStat(PlayerAddStat.B_RContact)) return 1;		// Up
			return 0;
		}

		public static int CompareBatterLContact(PlayerBase left, PlayerBase right)
		{
			if (left.GetStat(PlayerAddStat.B_LContact) > right.GetStat(PlayerAddStat.B_LContact)) return -1;		// Down
			if (left.GetStat(PlayerAddStat.B_LContact) < right.GetStat(PlayerAddStat.B_LContact)) return 1;		// Up
			return 0;
		}

		public static int CompareBatterPower(PlayerBase left, PlayerBase right)
		{
			if (left.GetStat(PlayerAddStat.B_Power) > right.GetStat(PlayerAddStat.B_Power)) return -1;		// Down
			if (left.GetStat(PlayerAddStat.B_Power) < right.GetStat(PlayerAddStat.B_Power)) return 1;		// Up
			return 0;
		}

		public static int CompareBatterSpeed(PlayerBase left, PlayerBase right)
		{
			if (left.GetStat(PlayerAddStat.B_Speed) > right.GetStat(PlayerAddStat.B_Speed)) return -1;		// Down
			if (left.GetStat(PlayerAddStat.B_Speed) < right.GetStat(PlayerAddStat.B_Speed)) return 1;		// Up
			return 0;
		}

		public static int ComparePitcherControl(PlayerBase left, PlayerBase right)
		{
			if (left.GetStat(PlayerAddStat.P_Control) > right.GetStat(PlayerAddStat.P_Control)) return -1;		// Down
			if (left.GetStat(PlayerAddStat.P_Control) < right.GetStat(PlayerAddStat.P_Control)) return 1;		// Up
			return 0;
		}

		public static int ComparePitcherStamina(PlayerBase left, PlayerBase right)
		{
			if (left.GetStat(PlayerAddStat.P_Stamina) > right.GetStat(PlayerAddStat.P_Stamina)) return -1;		// Down
			if (left.GetStat(PlayerAddStat.P_Stamina) < right.GetStat(PlayerAddStat.P_Stamina)) return 1;		// Up
			return 0;
		}

		public static List<PlayerBase> GetFilterPlayers(List<PlayerBase> players, PlayerPosition pos)
		{
			List<PlayerBase> list = new List<PlayerBase>();
			// Exact main-position match. A null input list gives an empty list, never null.
			if (null != players)
			{
				foreach (PlayerBase player in players)
				{
					if (player.mainPosition == pos)
						list.Add(player);
				}
			}
			return list;
		}

		public static List<PlayerBase> GetFilterPlayers(List<PlayerBase> players, bool bPitcher)
		{
			List<PlayerBase> list = new List<PlayerBase>();
			// Splits on isPitcher. A null input list gives an empty list.
			if (null != players)
			{
				foreach (PlayerBase player in players)
				{
					if (player.isPitcher == bPitcher)
						list.Add(player);
				}
			}
			return list;
		}
		// Sorting: Equipment
		public static int CompareEquipmentLatest(ItemData left, ItemData right)
		{
			// The higher item unique ID sorts first.
			if (left.nUniqueID > right.nUniqueID) return -1;
			if (left.nUniqueID < right.nUniqueID) return 1;
			return 0;
		}
		public static int CompareEquipmentHigh(ItemData left, ItemData right)
		{
			// Grade descending, then equipment type ascending, then item unique ID ascending.
			PlayerEquipData leftData = EquipListTBL.GetData(left.nItemEffValue);
			PlayerEquipData rightData = EquipListTBL.GetData(right.nItemEffValue);

			if (leftData.grade > rightData.grade) return -1;
			if (leftData.grade < rightData.grade) return 1;
			if (leftData.equipType > rightData.equipType) return 1;
			if (leftData.equipType < rightData.equipType) return -1;
			if (left.nUniqueID > right.nUniqueID) return 1;
			if (left.nUniqueID < right.nUniqueID) return -1;
			return 0;
		}
		public static int CompareEquipmentType(ItemData left, ItemData right)
		{
			PlayerEquipData leftData = EquipListTBL.GetData(left.nItemEffValue);
			PlayerEquipData rightData = EquipListTBL.GetData(right.nItemEffValue);

			// Type ascending first, then grade descending, then item unique ID ascending.
			if (leftData.equipType > rightData.equipType) return 1;
			if (leftData.equipType < rightData.equipType) return -1;
			if (leftData.grade > rightData.grade) return -1;
			if (leftData.grade < rightData.grade) return 1;
			if (left.nUniqueID > right.nUniqueID) return 1;
			if (left.nUniqueID < right.nUniqueID) return -1;
			return 0;
		}

		/// ComparePlayer

		public static int ComparePlayerLatest(PlayerBase left, PlayerBase right)
		{
			// The higher card unique ID sorts first.
			if (left.uniqueID > right.uniqueID) return -1;
			if (left.uniqueID < right.uniqueID) return 1;
			return 0;
		}
		public static int ComparePlayerHighOverall(PlayerBase left, PlayerBase right)
		{
			// Same ordering as CompareByOverRall: the higher overall first.
			if (left.overall > right.overall) return -1;
			if (left.overall < right.overall) return 1;
			return 0;
		}

		//  Sorting: Skill
		public static int CompareSkillGradeDESC(SkillData left, SkillData right)
		{
			// 등급 : DESC
			if (left.skillGrade > right.skillGrade) return -1;
			if (left.skillGrade < right.skillGrade) return 1;
			return 0;
		}

		public static int CompareSkillIDASC(SkillData left, SkillData right)
		{
			// ID : ASC
			if (left.uniqueID < right.uniqueID) return -1;
			if (left.uniqueID > right.uniqueID) return 1;
			return 0;
		}

		// TEAM ----------------------------
		public static byte GetTeamNoFromTeamID(int teamID)
		{
			TeamListData pTeamList = TeamListTBL.GetData(teamID);
			// Returns 0 for an unknown team ID. The team number is narrowed to byte.
			return (null != pTeamList) ? (byte)pTeamList.teamNo : (byte)0;
		}
		public static int GetTeamIDFromTeamNO(int teamNo)
		{
			// Reverse lookup from team number to team ID, with 0 when nothing matches.
			TeamListData pTeamList = TeamListTBL.GetDataFromTeamNO(teamNo);
			return (null != pTeamList) ? pTeamList.teamID : 0;
		}
		public static TeamListData GetTeamListData(int teamID)
		{
			return TeamListTBL.GetData(teamID);
		}
		public static TeamGroupData GetTeamGroupData(int teamNo)
		{
			// Team numbers 0 and 99 return null without querying the group table.
			if (99 == teamNo || 0 == teamNo)
				return null;
			
			return TeamGroupTBL.GetData(teamNo);
		}

		public static Color GetTeamColor(byte teamGroupId)
		{
			// Group row, then main color ID, then color row. The numbers 0 and 99, or a miss at
			// any step, give white.
			if (99 == teamGroupId || 0 == teamGroupId)
				return Color.white;

			TeamGroupData pTeamGroup = TeamGroupTBL.GetData(teamGroupId);
			if (null == pTeamGroup)
				return Color.white;
			
			TeamColorData pTeamColor = TeamColorTBL.GetData(pTeamGroup.teamMainColorId);
			if (null == pTeamColor)
				return Color.white;
			
			return pTeamColor.color;
		}
		
		public static Color GetTeamSubColor(byte teamGroupId)
		{
			// Same chain as GetTeamColor, using the sub color ID.
			if (99 == teamGroupId || 0 == teamGroupId)
				return Color.white;
			
			TeamGroupData pTeamGroup = TeamGroupTBL.GetData(teamGroupId);
			if (null == pTeamGroup)
				return Color.white;
			
			TeamColorData pTeamColor = TeamColorTBL.GetData(pTeamGroup.teamSubColorId);
			if (null == pTeamColor)
				return Color.white;
			
			return pTeamColor.color;
		}
		
		public static Color GetTeamSymbolColor(byte teamGroupId)
		{
			// Same chain as GetTeamColor, using the symbol color ID.
			if (99 == teamGroupId || 0 == teamGroupId)
				return Color.white;
			
			TeamGroupData pTeamGroup = TeamGroupTBL.GetData(teamGroupId);
			if (null == pTeamGroup)
				return Color.white;
			
			TeamColorData pTeamColor = TeamColorTBL.GetData(pTeamGroup.teamSymbolColorId);
			if (null == pTeamColor)
				return Color.white;
			
			return pTeamColor.color;
		}

		public static string GetTeamName(byte teamGroupId, UnitEnum.Language language, UnitEnum.Length length)
		{
			if (99 == teamGroupId || 0 == teamGroupId)
				return string.Empty;
			TeamGroupData pTeamGroup = TeamGroupTBL.GetData(teamGroupId);
			if (null == pTeamGroup)
				return string.Empty;

			// Korean uses the teamName string IDs and English uses the commonName IDs. Any other
			// language or length falls through to an empty string.
			switch (language)
			{
			case UnitEnum.Language.Korean:
				switch (length)
				{
				case UnitEnum.Length.Full: return GetString(pTeamGroup.teamNameFullNo);
				case UnitEnum.Length.Short: return GetString(pTeamGroup.teamNameShortNo);
				}
				break;
			case UnitEnum.Language.English:
				switch (length)
				{
				case UnitEnum.Length.Full: return GetString(pTeamGroup.commonNameFullNo);
				case UnitEnum.Length.Short: return GetString(pTeamGroup.commonNameShortNo);
				}
				break;
			}
			return string.Empty;
		}

		public static string GetTeamNameFromID(int teamID, UnitEnum.Language language, UnitEnum.Length length)
		{
			// Converts the team ID to its team number and uses that number as the group ID.
			return GetTeamName(GetTeamNoFromTeamID(teamID), language, length);
		}

		public static bool IsWithDHFromTeamNO(int teamNo)
		{
			TeamGroupData pTeamGroup = TeamGroupTBL.GetData(teamNo);
			// An unknown team number defaults to true.
			if (null == pTeamGroup)
				return true;

			return pTeamGroup.teamIsWithDH;
		}

		public static bool IsWithDHFromTeamID(int teamID)
		{
			return IsWithDHFromTeamNO(GetTeamNoFromTeamID(teamID));
		}

		public static Texture2D GetTeamEmblemTexture(string rescName)
		{
			if (string.IsNullOrEmpty(rescName)) return null;
			// Loads from the Texture/Emblem/ folder. An empty name returns null.
			return AssetLoader.LoadAsset<Texture2D>(string.Format("Texture/Emblem/{0}", rescName));
		}

		public static UIAtlas GetTeamSymbolAtlas()
		{
			GameObject rscObject = AssetLoader.LoadAsset<GameObject>("UIAtlas", "A_TeamSymbol");
			if (null == rscObject) return null;
			return rscObject.GetComponent<UIAtlas>();
		}
		public static UIAtlas GetTeamSymbolAtlas_64()
		{
			GameObject rscObject = AssetLoader.LoadAsset<GameObject>("UIAtlas", "A_TeamSymbol_64");
			if (null == rscObject) return null;
			return rscObject.GetComponent<UIAtlas>();
		}

		public static UISprite GetTeamSymbolAtlas(UISprite ui)
		{
			if (null != ui)
			{
				ui.atlas = GetTeamSymbolAtlas();
				ui.MarkAsChanged();
			}
			return ui;
		}
		public static UISprite GetTeamSymbolAtlas_64(UISprite ui)
		{
			if (null != ui)
			{
				ui.atlas = GetTeamSymbolAtlas_64();
				ui.MarkAsChanged();
			}
			return ui;
		}
		
		public static UISprite SetTeamSymbol(UISprite ui, int teamID)
		{
			if (null != ui)
			{
				string strIcon = null;
                
                // An unknown team gets the placeholder "-" drawn from the team symbol atlas. A row
                // with an empty symbol keeps the current atlas and writes the empty name.
                TeamListData teamData = GetTeamListData(teamID);
                if (null != teamData)
                {
                    strIcon = teamData.teamSymbol;
                }
                else
                {
                    strIcon = "-";
                }
				if (!string.IsNullOrEmpty(strIcon))
				{
					ui.atlas = GetTeamSymbolAtlas();
					ui.spriteName = strIcon;
					ui.MarkAsChanged();
				}
				
				ui.spriteName = strIcon;
			}
			return ui;
		}

		public static UISprite SetNationIcon(UISprite ui, int nationID, bool isSmall = true)
		{
			if (null != ui)
			{
				string strIcon = null;

				// A non-positive or unknown nation ID shows "-". Otherwise the small or full icon
				// name is used. The atlas is not set here, so the sprite must already use an atlas
				// that contains the nation icons.
				if (0 >= nationID)
				{
					strIcon = "-";
				}
				else
				{
					TeamNationData pData = TeamCreateNationTBL.GetTeamNationData(nationID);
					if (null != pData)
					{
						if (isSmall)
						{
							strIcon = pData.iconSmallName;
						}
						else
						{
							strIcon = pData.iconName;
						}
					}
					else
					{
						strIcon = "-";
					}
				}
				ui.spriteName = strIcon;
			}
			return ui;
		}

		public static string GetDivisionString(int division)
		{
			// Divisions 1 to 3 map to labels. Other values give an empty string.
			switch (division)
			{
			case 1: return GetString(900404);
			case 2: return GetString(900405);
			case 3: return GetString(900406);
			}
			return string.Empty;
		}

		public static string GetLeagueString(int league)
		{
			// League 1 gets one label, and every other value, including 0, gets the other.
			if (league == 1)
			{
				return GetString(900402);
			}

			return GetString(900403);
		}

		#endregion
	} // public static class Utility
} // namespace Manage
