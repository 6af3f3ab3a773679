/*
 * Plain load-data shapes plus the loader that turns them into a live match.
 * DataLoader.ApplyMatchData resets a DataManager and copies the match settings into its SetInfo.
 * It then builds the away team and after it the home team. For each team, every xPlayerData
 * becomes a PlayerBase through BuildPlayer and every xStaffData becomes a StaffBase through
 * BuildStaff. Table lookups supply fallback names and uniforms, buffs are applied in a fixed
 * order, and the finished TeamInfo is registered with teamMgr.AddTeam. Loading stops at the first
 * team that fails.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    /// <summary>
    /// An equip counts only when itemID is positive, and tuning applies only when tuningStatValue
    /// is positive.
    /// </summary>
    public class xEquipData
    {
        public int itemID { get; private set; }
        public byte tuningStatType { get; private set; }
        public byte tuningStatValue { get; private set; }

        public bool isValid { get { return (0 < itemID) ? true : false; } }
        public bool isTuning { get { return (0 < tuningStatValue) ? true : false; } }

        public xEquipData(int itemID, byte tuningStatType, byte tuningStatValue)
        {
            this.itemID = itemID;
            this.tuningStatType = tuningStatType;
            this.tuningStatValue = tuningStatValue;
        }
    }

    public class xPlayerData
    {
        /// <summary>
        /// Bounds both the index check in SetAddStat and the copy loop in BuildPlayer.
        /// </summary>
        private const int ADD_STAT_COUNT = 14;

        public int uniqueID;
        public int playerID;

        public int enchant;
        public byte breakValue; // 0 ~ 3
        public int condition;

        public int batter_order;
        public int pitcher_order;

		public float staminaRate = 1.0f;
		/// <summary>
		/// Write-only setter that scales by 1/1000 and clamps into 0..1: 750 gives 0.75, 1500 gives
		/// 1 and -5 gives 0.
		/// </summary>
		public int staminaScaling { set { staminaRate = Mathf.Clamp01((float)(value / 1000.0)); } }

        public int batter_pos = -1; // PlayerPosition + 1(NONE)
        public int batter_idx = -1; // 0 ~ 9
        public int pitcher_pos = -1; // PlayerPosition + 1(NONE)
        public int pitcher_idx = -1; // 0 ~ 9

        public int exp;
        public string breakTeamName = string.Empty;

        public int[] addStat; // PlayerAddStat ENUM_MAX_VALUE
        public int skillID;

        // EquipData
        public List<xEquipData> listEquipData;
        
        public bool isRental;

        /// <summary>
        /// Anything outside -1..Max maps to -1, so a bad saved position cannot produce an undefined
        /// enum value.
        /// </summary>
        private PlayerPosition GetPlayerPosition(int pos) { return (PlayerPosition)(-1 < pos && pos <= (int)PlayerPosition.Max ? pos : -1); }
        /// <summary>
        /// Keeps 0..254 as it is; anything else, such as the default -1 or 255, becomes -1.
        /// </summary>
        private int GetPlayerLineup(int idx) { return 0 <= idx && idx < 255 ? idx : -1; }

        /// <summary>
        /// The array is created on first use; an index outside 0..13 is ignored, and the value is
        /// narrowed to a byte, so 300 is stored as 44.
        /// </summary>
        public void SetAddStat(int type, int value)
        {
            if(addStat == null) { addStat = new int[ADD_STAT_COUNT]; }
            if (0 <= type && type < ADD_STAT_COUNT) { addStat[type] = (byte)value; }
        }

        /// <summary>
        /// Builds the base card from ID, enchant, break value and exp, then overlays lineup slots,
        /// condition, stamina and rental state. If the card cannot be built, the method logs and
        /// returns null. uniqueID replaces the card's own ID only when it is positive.
        /// </summary>
        public PlayerBase BuildPlayer()
        {
            PlayerBase newPlayer = PlayerFactory.BuildNewCard(playerID, enchant, breakValue, exp);

            if (newPlayer != null)
            {
                newPlayer.pitcherPosition = GetPlayerPosition(pitcher_pos);
                newPlayer.pitcherIndex = GetPlayerLineup(pitcher_idx);
                newPlayer.batterPosition = GetPlayerPosition(batter_pos);
                newPlayer.batterIndex = GetPlayerLineup(batter_idx);
                newPlayer.breakValue = breakValue;
                newPlayer.breakTeamName = breakTeamName;
                newPlayer.originCondition = (ConditionState)condition;
                newPlayer.staminaRate = staminaRate;
                newPlayer.isRentalCard = isRental;
            }
            else
            {
                Debug.LogErrorFormat("[BUILD] game loader : player({0}) build failed!", playerID);
                return null;
            }

            if (0 < uniqueID) { newPlayer.uniqueID = uniqueID; }

            newPlayer.SetConditionStatus();
            // Copies all 14 entries in index order, treating each index as a PlayerAddStat.
            if (addStat != null) { for (int i = 0; i < ADD_STAT_COUNT; ++i) { newPlayer.trainingStatus.Set((PlayerAddStat)i, (addStat[i])); } }
            newPlayer.skillUID = skillID;
            if(listEquipData != null)
            {
                // Invalid entries are skipped; each valid one becomes a fresh EquipBase for its
                // itemID, with the tuning stat set only when a tuning value exists.
                for (int i = 0; i < listEquipData.Count; ++i)
                {
                    if(listEquipData[i].isValid)
                    {
                        EquipBase equip = new EquipBase(0, listEquipData[i].itemID, 0, 0);
                        if(listEquipData[i].isTuning)
                        {
                            equip.tuningAddStat.SetStat((PlayerAddStat)listEquipData[i].tuningStatType, listEquipData[i].tuningStatValue);
                        }
                        newPlayer.OnEquip(equip);
                    }
                }
            }
            
            return newPlayer;
        }
    }

    public class xStaffData
    {
        public int uniqueID;
        public int staffID;
        public int grade;
        public int enchantDeckID;
        public int[] skillIDs;
        public int[] addStat; // PlayerAddStat ENUM_MAX_VALUE

        /// <summary>
        /// Skill IDs are packed into consecutive slots with zeros skipped: {0, 12, 0, 7} puts 12 in
        /// slot 0 and 7 in slot 1. Only positive addStat entries are written. If the card cannot be
        /// built, the method logs and returns null.
        /// </summary>
        public StaffBase BuildStaff()
        {
            StaffBase newStaff = StaffBase.BuildCard(uniqueID, staffID, grade);

            if (newStaff != null)
            {
                if (0 < enchantDeckID) { newStaff.enchantDeck.Apply(enchantDeckID); }
                for (int i = 0, j = 0; i < skillIDs.Length; ++i) { if (0 < skillIDs[i]) { newStaff.skill.Add(j, skillIDs[i]); ++j; } }
                for (int i = 0; i < addStat.Length; ++i) { if (0 < addStat[i]) { newStaff.stat[(PlayerAddStat)i] = addStat[i]; } }
                return newStaff;
            }
            
            Debug.LogErrorFormat("[BUILD] game loader : staff({0}) build failed!", staffID);
            return null;
        }
    }
    
    /// <summary>
    /// Uniform IDs of 0 or less are replaced from the team list table in ApplyTeamData, and an
    /// empty teamName is replaced from the group table.
    /// </summary>
    public class xTeamLoadData
    {
        public int userID;
        public int teamID;
        public string teamName;
        public bool isUserTeam;
        public int countryCode;

        public int teamUniformID;
        public int awayUniformID;
        public int homeUniformID;

        public int occupyStadiumID;

        public TeamDeck.IDs teamDeckIDs = default(TeamDeck.IDs);
        public Synergy.IDs synergyIDs = default(Synergy.IDs);
        public int starter;
        public List<xPlayerData> players;
        public List<xStaffData> staffs;
    }

    /// <summary>
    /// The match-setting fields are copied one-to-one into the DataManager's SetInfo by
    /// ApplyMatchData.
    /// </summary>
    public class DataLoader
    {
        public int gameNo;
        public GameLevel gameLevel = GameLevel.Normal;
        public GameRule gameRule;
        // start
        public int gameInning;
        // finish
        public int finishInning;
        public InningType finishInningType = InningType.Bottom;

        public PlayStyle playStyle;
        public int passInning;

        public int stadiumID;
        public bool isWithDH = true;
        public bool isAllStar;

        public xTeamLoadData awayTeamData = new xTeamLoadData();
        public xTeamLoadData homeTeamData = new xTeamLoadData();

        #region * loader impl

        /// <summary>
        ///  return : true(loading success), false(error)
        /// </summary>
        public bool ApplyMatchData(DataManager dataMgr, int seasonLevel = 0)
        {
            // Runs first, so fields not assigned below keep their Reset values; gameMaxInning, for
            // example, stays at Config.gameMaxInning.
            dataMgr.Initialize();

            SetInfo info = dataMgr.setInfo;
            info.gameNo = gameNo;
            info.gameRule = gameRule;
            info.gameLevel = gameLevel;

            info.gameInning = gameInning;
            info.finishInning = finishInning;
            info.finishInningType = finishInningType;

            info.playStyle = playStyle;
            info.passInning = passInning;

            info.stadiumID = stadiumID;
            info.isWithDH = isWithDH;
            info.isAllStar = isAllStar;

            // Away is built first: if home then fails, false is returned while the away team is
            // already registered in teamMgr.
            if(!ApplyTeamData(dataMgr, awayTeamData, FieldType.Away, seasonLevel)) { Debug.LogErrorFormat("[LOADER] Away team({0}) loading failed!", awayTeamData.userID); return false; }
            if(!ApplyTeamData(dataMgr, homeTeamData, FieldType.Home, seasonLevel)) { Debug.LogErrorFormat("[LOADER] Home team({0}) loading failed!", homeTeamData.userID); return false; }

            Debug.LogFormat("[LOADER] Match({0}) data loading success!", gameNo);
            return true;
        }

        /// <summary>
        ///  return : true(success), false(error)
        /// </summary>
        bool ApplyTeamData(DataManager dataMgr, xTeamLoadData teamData, FieldType fieldType, int seasonLevel)
        {
            // Needs two table hits in order: the team list entry by teamID, then its group by that
            // entry's teamNo.
            if (dataMgr == null) { return false; }
            
            TeamListData data = Manage.Utility.GetTeamListData(teamData.teamID);
            if(data == null) { Debug.LogErrorFormat("[LOADER] team({0}) list table find failed!", teamData.teamID); return false; }
            TeamGroupData groupData = Manage.Utility.GetTeamGroupData(data.teamNo);
            if (groupData == null) { Debug.LogErrorFormat("[LOADER] team({0}) group({1}) table find failed!", teamData.teamID, data.teamNo); return false; }

            TeamInfo teamInfo = new TeamInfo();
            teamInfo.bPlay      = teamData.isUserTeam;
            teamInfo.userCode   = teamData.userID;
            // An empty or null name falls back to the group's full-name string from the table.
            teamInfo.teamName   = string.IsNullOrEmpty(teamData.teamName) ? Manage.Utility.GetString(groupData.teamNameFullNo) : teamData.teamName;
            teamInfo.fieldType  = fieldType;

            teamInfo.teamID     = teamData.teamID;
            teamInfo.teamNo     = groupData.teamGroupNo;
            teamInfo.players    = BuildLineup(teamData.players);
            teamInfo.starter    = teamData.starter;

            teamInfo.teamDeckIDs = teamData.teamDeckIDs;
            teamInfo.synergyIDs = teamData.synergyIDs;

            teamInfo.teamUniformID = teamData.teamUniformID;
            // Index 0 of the table's uniforms is the away fallback and index 1 the home fallback.
            teamInfo.awayUniformID = (0 < teamData.awayUniformID) ? teamData.awayUniformID : data.teamUniform[0];
            teamInfo.homeUniformID = (0 < teamData.homeUniformID) ? teamData.homeUniformID : data.teamUniform[1];
            teamInfo.countryCode    = teamData.countryCode;
            teamInfo.occupyStadiumID= teamData.occupyStadiumID;

            teamInfo.staffs = BuildStaffRoster(teamData.staffs);

            // The season enchant buff applies only to the user team with a positive seasonLevel;
            // staff stats, uniform buff and the occupy buff for an owned stadium follow in that
            // order.
            if (teamData.isUserTeam && 0 < seasonLevel) { Season.Utility.ApplyUserTeamEnchantBuff(teamInfo, seasonLevel); }
            Staff.Utility.ApplyStaffStat(teamInfo);
            Manage.Utility.SetUniformBuff(teamInfo);

            if (Club.Utility.IsOwner(teamInfo.occupyStadiumID, stadiumID)) { Club.Utility.ApplyOccupyBuff(teamInfo); }

            // The start pitcher is checked only after the lineup, staff and buffs are applied;
            // when it is null, the team is not added and false is returned.
            if (teamInfo.startPitcher == null) { Debug.LogErrorFormat("[LOADER] {0} team({1}) starter({2}) isn't exists!", fieldType, teamData.teamID, teamInfo.starter); return false; }

            dataMgr.teamMgr.AddTeam(teamInfo);

            Debug.LogFormat("[LOADER] Team build success! : {0}, {1}, {2}, {3}", dataMgr.gameMode, teamInfo.fieldType, teamInfo.teamID, teamInfo.userCode);
            return true;
        }
        
        private PlayerBase[] BuildLineup(List<xPlayerData> players)
        {
            // Same length and order as the input; a player that fails to build leaves a null slot
            // instead of failing the team.
            PlayerBase[] lineup = new PlayerBase[players.Count];
            for (int i = 0; i < lineup.Length; ++i) { lineup[i] = players[i].BuildPlayer(); }
            
            return lineup;
        }

        private StaffRoster BuildStaffRoster(List<xStaffData> staffs)
        {
            StaffRoster roster = new StaffRoster(1);

            // A null list gives an empty roster; each BuildStaff result, null included, is passed
            // straight to Equip.
            if(staffs != null) { for (int i = 0; i < staffs.Count; ++i) { roster.Equip(staffs[i].BuildStaff()); } }

            return roster;
        }
        #endregion

        public void LOG_GameInfo() { }
        public void LOG_TeamInfo() { }
    }
}
