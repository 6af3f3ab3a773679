/*
 * Shared state and helpers for staff skill commands. Init stores the effect data and the user's
 * side. Subclasses override Execute and Undo: GetAdjustObjects builds targets (teams from
 * adjustTeam, players from adjustPosition), Filter narrows them by adjustHand, and AddStat changes
 * the stats. isLock is set through SetLock and checked by subclass Execute methods, and pushCount
 * is a counter the condition command uses to nest applications.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
    public class StaffSkillCommand
    {
        /// <summary>
        /// Null until Init and again after Clear; the Execute and Undo overrides return early while
        /// it is null.
        /// </summary>
        public StaffSkillEffectData data { get; private set; }

        /// <summary>
        /// GetAdjustTeams and the lock commands choose their teams from this side.
        /// </summary>
        public FieldType userType { get; private set; }

        /// <summary>
        /// Only SetLock changes this. Execute overrides check it and Undo overrides do not, so a
        /// command can be locked first and then undone.
        /// </summary>
        public bool isLock { get; private set; }

        /// <summary>
        /// A command without data never counts as a debuff, so buff checks treat it as a buff.
        /// </summary>
        public bool isDebuff
        {
            get
            {
                return data != null ? data.buffType == StaffSkillBuffType.Debuff : false;
            }
        }

        protected GameManager gameMgr
        {
            get { return Instance.gameMgr; }
        }

        /// <summary>
        /// Counts applications still in effect. StaffSkillCondition increments it in Execute and
        /// decrements it in Undo to choose between subtracting and rolling back.
        /// </summary>
        public int pushCount {get;set;}

        /// <summary>
        /// isLock and pushCount are not reset here, so a reused instance keeps them.
        /// </summary>
        public virtual void Init(FieldType userType, StaffSkillEffectData data)
        {
            this.data = data;
            this.userType = userType;
        }

        public virtual void Execute(StaffSkillInfo skill) { }
        public virtual void Undo(StaffSkillInfo skill) { }

        /// <summary>
        /// Only data is cleared; with data null, the overrides stop doing anything.
        /// </summary>
        public virtual void Clear()
        {
            data = null;
        }

        public void SetLock(bool bLock)
        {
            isLock = bLock;
        }

        public void IsDebuff()
        {

        }

        /// <summary>
        /// Appends to the caller's list instead of replacing it, with teams in the order
        /// GetAdjustTeams returns them.
        /// </summary>
        protected void GetAdjustObjects(ref List<Player> lstPlayers)
        {
            List<Team> lstTargetTeams = GetAdjustTeams();

            for (int i = 0; i < lstTargetTeams.Count; i++)
            {
                GetAdjustPlayers(lstTargetTeams[i], ref lstPlayers);
            }
        }

        /// <summary>
        /// adjustTeam 1 gives both teams, 2 the team opposite userType, 3 the team matching it, and
        /// any other value an empty list. For example, userType Home with 1 gives [awayTeam,
        /// homeTeam].
        /// </summary>
        protected List<Team> GetAdjustTeams()
        {
            List<Team> lstTeams = new List<Team>();

            if (data.adjustTeam == 1 || data.adjustTeam == 2)
            {
                lstTeams.Add(userType == FieldType.Home ? gameMgr.awayTeam : gameMgr.homeTeam);
            }

            if (data.adjustTeam == 1 || data.adjustTeam == 3)
            {
                lstTeams.Add(userType == FieldType.Home ? gameMgr.homeTeam : gameMgr.awayTeam);
            }

            return lstTeams;
        }

        /// <summary>
        /// adjustPosition 1 adds pitchers then batters, 2 pitchers only, 3 batters only, 4 the
        /// team's current pitcher and 5 its curBatter; any other value adds nothing.
        /// </summary>
        protected void GetAdjustPlayers(Team team, ref List<Player> lstPlayers)
        {
            if (data.adjustPosition == 1 || data.adjustPosition == 2)
            {
                for (int i = 0; i < team.pitchers.Length; i++)
                {                    
                    // Null pitcher slots are skipped here, while batters, pitcher and curBatter
                    // are added without a null check; Filter returns false for null players.
                    if (team.pitchers[i] == null) continue;
                    
                    lstPlayers.Add(team.pitchers[i]);
                }
            }           

            if (data.adjustPosition == 1 || data.adjustPosition == 3)
            {
                for (int i = 0; i < team.batters.Length; i++)
                {
                    lstPlayers.Add(team.batters[i]);
                }
            }

            if (data.adjustPosition == 4)
            {
                lstPlayers.Add(team.pitcher);
            }

            if (data.adjustPosition == 5)
            {
                lstPlayers.Add(team.curBatter);
            }
        }        

        /// <summary>
        /// Predicate for Manage.Utility.Filter. Null players and unknown adjustHand values give
        /// false. 0 accepts any hand, 1 only left-handed players, and 2 anyone not left-handed.
        /// </summary>
        protected bool Filter(Player player)
        {
            if (player != null)
            {
                switch (data.adjustHand)
                {
                    case 0:
                        return true;
                    case 1:
                        return player.isLeftHand;
                    case 2:
                        return player.isLeftHand == false;
                }
            }

            return false;
        }

        /// <summary>
        /// Undo negates the same value, so data must not change between Execute and Undo.
        /// </summary>
        protected void AddStat(StatUnit statUnit, bool bUndo)
        {
            // For example, effectValue 5 adds 5 to each chosen stat on Execute and -5 on Undo,
            // while a negative effectValue lowers stats instead.
            int adder = data.effectValue;

            if (bUndo) adder *= -1; 

            // Effect types not listed here leave statUnit unchanged.
            switch (data.effectType)
            {
                // This case covers the six pitcher stats and the seven batter stats, 13 entries in
                // all.
                case StaffSkillEffectType.C_AllStat:
                    statUnit.Add(PlayerAddStat.P_Control,adder);
                    statUnit.Add(PlayerAddStat.P_Movement,adder);
                    statUnit.Add(PlayerAddStat.P_Power,adder);
                    statUnit.Add(PlayerAddStat.P_Speed,adder);
                    statUnit.Add(PlayerAddStat.P_Spirits,adder);
                    statUnit.Add(PlayerAddStat.P_Recovery, adder);
                    statUnit.Add(PlayerAddStat.B_LContact,adder);
                    statUnit.Add(PlayerAddStat.B_RContact,adder);
                    statUnit.Add(PlayerAddStat.B_Power,adder);
                    statUnit.Add(PlayerAddStat.B_Eye, adder);
                    statUnit.Add(PlayerAddStat.B_Speed,adder);
                    statUnit.Add(PlayerAddStat.B_Defense,adder);
                    statUnit.Add(PlayerAddStat.B_Throw,adder);
                    break;
                case StaffSkillEffectType.P_AllStat:
                    statUnit.Add(PlayerAddStat.P_Control,adder);
                    statUnit.Add(PlayerAddStat.P_Movement,adder);
                    statUnit.Add(PlayerAddStat.P_Power,adder);
                    statUnit.Add(PlayerAddStat.P_Speed,adder);
                    statUnit.Add(PlayerAddStat.P_Spirits,adder);
                    statUnit.Add(PlayerAddStat.P_Recovery,adder);
                    break;
                case StaffSkillEffectType.B_AllStat:
                    statUnit.Add(PlayerAddStat.B_LContact,adder);
                    statUnit.Add(PlayerAddStat.B_RContact,adder);
                    statUnit.Add(PlayerAddStat.B_Power,adder);
                    statUnit.Add(PlayerAddStat.B_Eye,adder);
                    statUnit.Add(PlayerAddStat.B_Speed,adder);
                    statUnit.Add(PlayerAddStat.B_Defense,adder);
                    statUnit.Add(PlayerAddStat.B_Throw,adder);
                    break;
                case StaffSkillEffectType.P_Control:
                    statUnit.Add(PlayerAddStat.P_Control,adder);
                    break;
                case StaffSkillEffectType.P_Move:
                    statUnit.Add(PlayerAddStat.P_Movement,adder);
                    break;
                case StaffSkillEffectType.P_Power:
                    statUnit.Add(PlayerAddStat.P_Power,adder);
                    break;
                case StaffSkillEffectType.P_Speed:
                    statUnit.Add(PlayerAddStat.P_Speed,adder);
                    break;
                case StaffSkillEffectType.P_Spirits:
                    statUnit.Add(PlayerAddStat.P_Spirits,adder);
                    break;
                case StaffSkillEffectType.P_Recovery:
                    statUnit.Add(PlayerAddStat.P_Recovery,adder);
                    break;
                case StaffSkillEffectType.B_LContact:
                    statUnit.Add(PlayerAddStat.B_LContact,adder);
                    break;
                case StaffSkillEffectType.B_RContact:
                    statUnit.Add(PlayerAddStat.B_RContact,adder);
                    break;
                // Changes left and right contact together by the same amount.
                case StaffSkillEffectType.B_Contact:
                    statUnit.Add(PlayerAddStat.B_LContact,adder);
                    statUnit.Add(PlayerAddStat.B_RContact, adder);
                    break;
                case StaffSkillEffectType.B_Power:
                    statUnit.Add(PlayerAddStat.B_Power,adder);
                    break;
                case StaffSkillEffectType.B_Eye:
                    statUnit.Add(PlayerAddStat.B_Eye,adder);
                    break;
                case StaffSkillEffectType.B_Speed:
                    statUnit.Add(PlayerAddStat.B_Speed,adder);
                    break;
                case StaffSkillEffectType.B_Defense:
                    statUnit.Add(PlayerAddStat.B_Defense,adder);
                break;
                case StaffSkillEffectType.B_Throw:
                    statUnit.Add(PlayerAddStat.B_Throw,adder);
                break;
            }
        }
        
    }
}
