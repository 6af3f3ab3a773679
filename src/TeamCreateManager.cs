/*
 * Holds the team picked during team creation and builds its starting player and staff cards from
 * data tables. TeamCreateInfo is a plain record of player IDs, each with a slot and a position,
 * for batters and pitchers. TeamCreateManager keeps the selected team number and name as shared
 * singleton state. CreateCard must run after teamNo is set, and FindPlayerCard then searches the
 * lists it filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamCreateInfo
{
	public int teamNo { get; private set; }
	public string teamName { get; private set; }

	public List<PlayerInfo> batters { get; private set; }
	public List<PlayerInfo> pitchers { get; private set; }

	public TeamCreateInfo(int teamNo, string teamName)
	{
		this.teamNo = teamNo;
		this.teamName = teamName;

		// These are starting capacities only; Add does not stop at 15 or 11.
		this.batters = new List<PlayerInfo>(15);
		this.pitchers = new List<PlayerInfo>(11);
	}

	public void AddBatter(int pID, int slot, PlayerPosition pos)
	{
		this.batters.Add(new PlayerInfo(pID, slot, pos));
	}

	public void AddPitcher(int pID, int slot, PlayerPosition pos)
	{
		this.pitchers.Add(new PlayerInfo(pID, slot, pos));
	}

	public class PlayerInfo
	{
		public int playerID { get; private set; }
		public int slotIndex { get; private set; }
		public PlayerPosition position { get; private set; }

		public PlayerInfo(int pID, int slot, PlayerPosition pos)
		{
			this.playerID = pID;
			this.slotIndex = slot;
			this.position = pos;
		}
	}
}

// 팀 생성 정보 관리자
public class TeamCreateManager : Singleton<TeamCreateManager>
{
	public int teamNo = 0;
	public int nation = 0; // 국가 정보는 튜토리얼에서만 사용
	public string teamName = System.String.Empty;

	// 튜토리얼에서 페이스챌린지 후 모드 진입 시에 필요 - 다른 곳에서는 사용되지 않는다.
	public int BatterPlayer = -1;	// 선택한 타자
	public int PitcherPlayer = -1;	// 선택한 투수	

	// 튜토리얼에서 생성한 카드 리스트
	public List<PlayerBase> BatterList = new List<PlayerBase>(15);
	public List<PlayerBase> PitcherList = new List<PlayerBase>(11);

    // 팀 생성에서 생성한 직원 리스트
    public List<StaffBase> StaffList = new List<StaffBase>(4);

	// 카드 생성
	public void CreateCard()
	{
		BatterList.Clear();
		PitcherList.Clear();

		// Both tables are read with the same teamNo. The league in gdata decides whether the
		// with-DH or the without-DH columns are used for every player.
		List<TeamCreatePlayerData> tdata = TeamCreatePlayerDefaultTBL.GetTeamNationData(this.teamNo);
		TeamGroupData gdata = TeamGroupTBL.GetData(this.teamNo);
		for (int i = 0; i < tdata.Count; ++i)
		{
			// 선수카드 생성
			PlayerBase player = new PlayerBase(0, tdata[i].playeruID);

			// 유니크키는 임시로 플레이어ID로 사용한다
			player.uniqueID = player.playerID;

			// 초기 라인업 - 튜토리얼은 풀라인업을 지원하지않는다
			if (player.isPitcher)
			{
				// 투수
                player.pitcherIndex = (gdata.teamLeague == 1) ? tdata[i].withDHBattingOrder - 1 : tdata[i].withoutDHBattingOrder - 1;
                // teamLeague 1 selects the with-DH batting order. The table's order starts at 1
                // while the index starts at 0, so order 1 becomes pitcherIndex 0 before the card
                // is stored.
                PitcherList.Add(player);
			}
			else
			{
				// 타자
                player.batterPosition = (PlayerPosition)((gdata.teamLeague == 1) ? tdata[i].withDHPosition : tdata[i].withoutDHPosition);
                // Batters get the same conversion, so with-DH order 4 gives batterIndex 3. Their
                // position comes from the matching DH or non-DH column.
                player.batterIndex = (gdata.teamLeague == 1) ? tdata[i].withDHBattingOrder - 1 : tdata[i].withoutDHBattingOrder - 1;
                BatterList.Add(player);
			}
		}

		// 직원 카드 세팅
		this.StaffList.Clear();
		List<TeamCreateDefaultStaffData> sdatalist = TeamCreateDefaultStaffTBL.GetData(this.teamNo);
		if (sdatalist != null)
		{
			foreach (TeamCreateDefaultStaffData sdata in sdatalist)
			{
				// Each staff card gets the staff ID as both its unique ID and its card ID, and a
				// null card from BuildCard is skipped.
				StaffBase newbie = StaffBase.BuildCard(sdata.staffID, sdata.staffID, sdata.grade);
				if (newbie != null)
				{
					// A table value of zero or less is not applied. The enchant deck, skill slots
					// 0 and 1, and each added stat are set only when positive.
					if (0 < sdata.enchantDeck)
						newbie.enchantDeck.Apply(sdata.enchantDeck);

					if (0 < sdata.skill_01)
						newbie.skill.Add(0, sdata.skill_01);

					if (0 < sdata.skill_02)
						newbie.skill.Add(1, sdata.skill_02);

					// Walks every PlayerAddStat from P_Stamina up to but not including Max, using
					// each value as an index into addStat.
					for (PlayerAddStat s = PlayerAddStat.P_Stamina; s < PlayerAddStat.Max; ++s)
					{
						if (0 < sdata.addStat[(int)s])
							newbie.stat[s] = sdata.addStat[(int)s];
					}
					this.StaffList.Add(newbie);
				}
			}
		}
	}

	// 플레이어 리셋
	public void ResetPlayer()
	{
		BatterPlayer = -1;
		PitcherPlayer = -1;
	}

	public PlayerBase FindPlayerCard(int nPlayerID)
	{
		// Batters are searched before pitchers, and the first card with a matching playerID wins.
		for (int i = 0; i < this.BatterList.Count; ++i)
		{
			if (this.BatterList[i].playerID == nPlayerID)
				return this.BatterList[i];
		}

		for (int i = 0; i < this.PitcherList.Count; ++i)
		{
			if (this.PitcherList[i].playerID == nPlayerID)
				return this.PitcherList[i];
		}

		return null;
	}

}
