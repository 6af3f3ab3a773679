/*
 * Decides whether a player card passes a set of filter criteria. The enchant range is kept
 * directly in this class, and eight other criteria each live in their own nested term object:
 * overall, stat, pitch, pitcher hand, batter hand, position, foreigner and special motion. The Set
 * methods forward user picks to those objects, whose SetType methods toggle entries in a selection
 * list, and the Reset methods restore defaults. IsSatisfy builds or takes a player and asks each
 * criterion in turn, stopping at the first one that rejects. Clone copies the whole set so one
 * copy can be edited without touching the other.
 */
using System;
using System.Collections.Generic;

public class PlayerFilterTerms
{
    #region [Properties - 세부항목].
    /// <summary>
    /// Inclusive enchant bounds checked by IsRangeByEnchant(int). ResetByEnchant sets them to 1 and
    /// 13, and no method in this class writes them otherwise, so callers assign the fields
    /// directly.
    /// </summary>
    public int enchant_min;
    public int enchant_max;
    /// <summary>
    /// Each term object is created in the constructor and replaced only by Clone. Most Reset and
    /// Set methods below call into these objects without a null check, so they must stay non-null.
    /// </summary>
    public OverallTerms ovrTerms;       // 오버롤.
    public PlayerStatus statusTerms;    // 능력치.
    public PitchTerms pitchTerms;       // 구종.
    public PitcherHandTerms pitcherHandTerms;   // 투구.
    public BatterHandTerms batterHandTerms;     // 타격.
    public PositionTerms positionTerms;         // 포지션.
    public ForeignerTerms foreignerTerms;       // 외국인.
    public SpecialMotionTerms specialMotionTerms; // 특수.

    public PlayerFilterTerms()
    {        
        // The term objects are built before ResetAll because ResetAll calls into each of them.
        // ResetAll also gives the enchant range its only default; without it both bounds would
        // stay 0 and every enchant above 0 would be rejected.
        ovrTerms = new OverallTerms();
        statusTerms = new PlayerStatus();
        pitchTerms = new PitchTerms();
        pitcherHandTerms = new PitcherHandTerms();
        batterHandTerms = new BatterHandTerms();
        positionTerms = new PositionTerms();
        foreignerTerms = new ForeignerTerms();
        specialMotionTerms = new SpecialMotionTerms();
        
        ResetAll();
    }

    public int ovr_min 
    {
        get { return ovrTerms.ovr_min; }
    }

    public int ovr_max
    {
        get { return ovrTerms.ovr_max; }
    }

    /// <summary>
    /// Returns the stat term's own list object, not a copy, so adding to or removing from it
    /// changes this filter directly.
    /// </summary>
    public List<PlayerAddStat> statTypes
    {
        get { return statusTerms.lstTypes; }
    }

    public int stat_min 
    {
        get { return statusTerms.stat_min; }
    }

    public int stat_max
    {
        get { return statusTerms.stat_max; }
    }

    /// <summary>
    /// Like statTypes, this hands out PitchTerms' live list, so edits through it bypass SetType and
    /// its grade reset.
    /// </summary>
    public List<PlayerDefinePitch.PitchDetailType> pitchDetail 
    {
        get { return pitchTerms.lstTypes; }
    }

    public PlayerFilter.GradeType pitchGrade 
    {
        get { return pitchTerms.pitchGrade; }
    }
    #endregion

    #region [Public Method].
    /// <summary>
    /// Starts from a fresh instance whose constructor has already built and reset its term objects,
    /// then replaces each one with a clone of this instance's. The copy therefore shares no
    /// selection list with the original.
    /// </summary>
    public PlayerFilterTerms Clone()
    {
        PlayerFilterTerms node = new PlayerFilterTerms();

        node.enchant_min = this.enchant_min;
        node.enchant_max = this.enchant_max;
        node.ovrTerms = this.ovrTerms.Clone();
        node.statusTerms = this.statusTerms.Clone();
        node.pitchTerms = this.pitchTerms.Clone();
        node.pitcherHandTerms = this.pitcherHandTerms.Clone();
        node.batterHandTerms = this.batterHandTerms.Clone();
        node.positionTerms = this.positionTerms.Clone();
        node.foreignerTerms = this.foreignerTerms.Clone();
        node.specialMotionTerms = this.specialMotionTerms.Clone();
        
        return node;
    }

    /// <summary>
    /// Each call touches only its own criterion, so the order of these calls does not change the
    /// result.
    /// </summary>
    public void ResetAll()
    {
        ResetByEnchant();
        ResetByoverall();
        ResetByStatus();
        ResetByPitch();
        ResetByPitcherHand();
        ResetByBatterHand();
        ResetByPosition();
        ResetByForeigner();
        ResetBySpecialMotion();
    }

    #region [IsValid Method].
    /// <summary>
    /// Builds a card from the ID through PlayerFactory.BuildNewCard and tests that card. If the
    /// factory yields null, the overload below returns false.
    /// </summary>
    public bool IsSatisfy(int playerID)
    {
        PlayerBase player = PlayerFactory.BuildNewCard(playerID);
        return IsSatisfy(player);
    }

    /// <summary>
    /// Criteria are tested in a fixed order and the first failure returns false, so a player passes
    /// only when all nine accept it. Cheaper range checks come before the pitch and position
    /// checks, which do table lookups.
    /// </summary>
    public bool IsSatisfy(PlayerBase player)
    {
        if (player == null) {
            return false;
        }

        if(IsRangeByOverall(player) == false) {
            return false;
        }

        if(IsRangeByEnchant(player) == false) {
            return false;
        }

        if(IsRangeByStat(player) == false) {
            return false;
        }

        if (IsValidByPitch(player) == false) {
            return false;
        }

        if (IsValidByPitcherHand(player) == false) {
            return false;
        }

        if (IsValidByBatterHand(player) == false) {
            return false;
        }

        if (IsValidByPosition(player) == false) {
            return false;
        }

        if (IsValidByForeigner(player) == false) {
            return false;
        }

        if (IsValidBySpecialMotion(player) == false) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each private wrapper below hands the player to one term object and holds no logic of its
    /// own. The exception is enchant, whose range is tested in this class.
    /// </summary>
    private bool IsRangeByOverall(PlayerBase player)
    {
        return ovrTerms.IsSatisfy(player);
    }

    private bool IsRangeByEnchant(PlayerBase player)
    {
        if(player != null) {
            return IsRangeByEnchant(player.playerEnchant);
        }
        return false;
    }

    /// <summary>
    /// Both bounds are inclusive and, unlike the overall and stat ranges, they are not reordered:
    /// with enchant_min 5 and enchant_max 3, every value is rejected. With the defaults 1 and 13,
    /// enchant 0 fails, 1 and 13 pass, and 14 fails.
    /// </summary>
    private bool IsRangeByEnchant(int enchant)
    {
        if(enchant < this.enchant_min) {
            return false;
        }

        if(this.enchant_max < enchant) {
            return false;
        }
        return true;
    }

    private bool IsRangeByStat(PlayerBase player)
    {
        return statusTerms.IsSatisfy(player);
    }

    private bool IsValidByPitch(PlayerBase player)
    {
        return pitchTerms.IsSatisfy(player);
    }

    private bool IsValidByPitcherHand(PlayerBase player)
    {
        return pitcherHandTerms.IsSatisfy(player);
    }

    private bool IsValidByBatterHand(PlayerBase player)
    {
        return batterHandTerms.IsSatisfy(player);
    }

    private bool IsValidByPosition(PlayerBase player)
    {
        return positionTerms.IsSatisfy(player);
    }

    private bool IsValidByForeigner(PlayerBase player)
    {
        return foreignerTerms.IsSatisfy(player);
    }

    private bool IsValidBySpecialMotion(PlayerBase player)
    {
        return specialMotionTerms.IsSatisfy(player);
    }
    #endregion

    #region [Set Value Method].
    /// <summary>
    /// Min and max are stored exactly as given. OverallTerms orders them when checking, so setting
    /// min above max still yields a usable range.
    /// </summary>
    public void SetOverallMin(int min)
    {
        ovrTerms.SetMin(min);
    }

    public void SetOverallMax(int max)
    {
        ovrTerms.SetMax(max);
    }

    /// <summary>
    /// Toggles rather than sets: PlayerStatus.SetType removes a type that is already chosen and
    /// adds a new one only while fewer than two are chosen.
    /// </summary>
    public void SetStatusType(PlayerAddStat type)
    {
        statusTerms.SetType(type);
    }

    public void SetStatusMin(int min)
    {
        statusTerms.SetMin(min);
    }

    public void SetStatusMax(int max)
    {
        statusTerms.SetMax(max);
    }

    /// <summary>
    /// Picking a pitch type replaces any earlier pick. Picking the chosen one again deselects it,
    /// which also clears the pitch grade.
    /// </summary>
    public void SetPitchType(PlayerDefinePitch.PitchDetailType type)
    {
        pitchTerms.SetType(type);
    }

    /// <summary>
    /// The grade only has an effect while a pitch type is chosen, because PitchTerms.IsSatisfy
    /// checks grades inside its loop over the chosen types.
    /// </summary>
    public void SetPitchGrade(PlayerFilter.GradeType type)
    {
        pitchTerms.SetGrade(type);
    }

    public void SetPitcherHandType(PlayerPitcherHand type)
    {
        pitcherHandTerms.SetType(type);
    }

    public void SetBatterHandType(PlayerHand type)
    {
        batterHandTerms.SetType(type);
    }

    /// <summary>
    /// Same replace-or-deselect toggle as the pitch type. Deselecting also clears the position
    /// grade.
    /// </summary>
    public void SetPositionType(PlayerPosition type)
    {
        positionTerms.SetType(type);
    }

    public void SetPositionGrade(PlayerFilter.GradeType type)
    {
        positionTerms.SetGrade(type);
    }

    /// <summary>
    /// Choosing one check value replaces the other, so the foreigner filter holds at most one
    /// requirement at a time.
    /// </summary>
    public void SetForeignerType(PlayerFilter.CheckType type)
    {
        foreignerTerms.SetType(type);
    }

    public void SetSpecialMotionType(PlayerFilter.CheckType type)
    {
        specialMotionTerms.SetType(type);
    }
    #endregion

    #region [Set Reset Method].
    /// <summary>
    /// Enchant is the only criterion whose defaults live in this class; every other reset defers to
    /// its term object.
    /// </summary>
    public void ResetByEnchant()
    {
        enchant_min = 1;
        enchant_max = 13;
    }

    public void ResetByoverall()
    {
        ovrTerms.Reset();
    }

    public void ResetByStatus()
    {
        if(statusTerms != null) {
            statusTerms.Reset();
        }
    }

    public void ResetByPitch()
    {
        pitchTerms.Reset();
    }    

    public void ResetByPitcherHand()
    {
        pitcherHandTerms.Reset();
    }

    public void ResetByBatterHand()
    {
        batterHandTerms.Reset();
    }

    public void ResetByPosition()
    {
        positionTerms.Reset();
    }

    public void ResetByForeigner()
    {
        foreignerTerms.Reset();
    }

    public void ResetBySpecialMotion()
    {
        specialMotionTerms.Reset();
    }
    #endregion


    #endregion

    /// <summary>
    /// Holds an overall range, defaulting to 40 through 100, and tests a player's overall value
    /// against it.
    /// </summary>
    public class OverallTerms
    {
        #region [Initialize].
        public OverallTerms()
        {
            Reset();
        }
        #endregion

        #region [Properties].
        public int ovr_min { get; private set; }

        public int ovr_max { get; private set; }

        /// <summary>
        /// Default bounds that Reset restores and that isValidByReset compares against.
        /// </summary>
        public int minRate
        {
            get { return 40; }
        }

        public int maxRate
        {
            get { return 100; }
        }

        /// <summary>
        /// True when the range has been narrowed from its defaults. For example, min 40 with max
        /// 100 gives false, and min 60 gives true because 40 &lt; 60. A min below 40 or a max above
        /// 100 on its own still gives false.
        /// </summary>
        public bool isValidByReset
        {
            get
            {
                return minRate < ovr_min || ovr_max < maxRate ? true : false;
            }
        }
        #endregion

        #region [Public Method].
        /// <summary>
        /// The clone can write ovr_min and ovr_max through their private setters because it is the
        /// same class.
        /// </summary>
        public OverallTerms Clone()
        {
            OverallTerms node = new OverallTerms();
            node.ovr_min = this.ovr_min;
            node.ovr_max = this.ovr_max;
            return node;
        }

        public void Reset()
        {
            ovr_min = minRate;
            ovr_max = maxRate;
        }

        /// <summary>
        /// No clamping or ordering happens here; IsRangeByOverall handles reversed bounds.
        /// </summary>
        public void SetMin(int min)
        {
            ovr_min = min;
        }

        public void SetMax(int max)
        {
            ovr_max = max;
        }

        public bool IsSatisfy(PlayerBase player)
        {
            if(player != null) {
                return IsSatisfy(player.overall);
            }
            return false;
        }

        public bool IsSatisfy(int ovr)
        {
            // 만약을 위해 범위 값 맞춤.
            return IsRangeByOverall(ovr);
        }

        /// <summary>
        /// Orders the bounds first, so min 90 with max 70 checks the range 70 to 90 inclusive: 69
        /// fails, while 70 and 90 pass.
        /// </summary>
        private bool IsRangeByOverall(int ovr)
        {
            int overallMin = ovr_max < ovr_min ? ovr_max : ovr_min;
            int overallMax = ovr_max < ovr_min ? ovr_min : ovr_max;

            if (ovr < overallMin) {
                return false;
            }

            if (overallMax < ovr) {
                return false;
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Holds up to two chosen stat types and one shared range that every chosen stat must fall
    /// within.
    /// </summary>
    public class PlayerStatus
    {
        #region [Initialize].
        public PlayerStatus()
        {
            lstTypes = new List<PlayerAddStat>();
            Reset();
        }
        #endregion

        #region [Properties].
        /// <summary>
        /// These are public fields. SetType keeps the list at addCount entries or fewer, but direct
        /// writes to the list are not limited.
        /// </summary>
        public List<PlayerAddStat> lstTypes;
        public int stat_min;
        public int stat_max;
        
        /// <summary>
        /// An empty list means no stat filtering; IsSatisfy then accepts any non-null player
        /// whatever the range.
        /// </summary>
        public bool isAll
        {
            get { return lstTypes.Count <= 0; }
        }

        /// <summary>
        /// Default range of 40 to 150, restored by Reset.
        /// </summary>
        public int minRate
        {
            get { return 40; }
        }

        public int maxRate
        {
            get { return 150; }
        }

        /// <summary>
        /// Maximum number of stat types SetType allows at once.
        /// </summary>
        public int addCount
        {
            get { return 2; }
        }
        #endregion

        #region [Public Method].
        /// <summary>
        /// Copies the entries into the new object's own list, so the clone's selection can change
        /// independently.
        /// </summary>
        public PlayerStatus Clone()
        {
            PlayerStatus node = new PlayerStatus();
            foreach (PlayerAddStat type in this.lstTypes) {
                node.lstTypes.Add(type);
            }

            node.stat_min = this.stat_min;
            node.stat_max = this.stat_max;
            return node;
        }

        public void Reset()
        {
            lstTypes.Clear();
            stat_min = minRate;
            stat_max = maxRate;
        }


        /// <summary>
        /// 스텟 타입 설정.
        /// </summary>
        public void SetType(PlayerAddStat statType)
        {
            // Example: with [A, B] chosen, SetType(C) is ignored because two are already chosen.
            // SetType(A) then leaves [B], and a following SetType(C) gives [B, C].
            if(lstTypes.Contains(statType) == true) {
                // 삭제.
                lstTypes.Remove(statType);
            }
            else {
                if(lstTypes.Count < addCount) {
                    // 추가.
                    lstTypes.Add(statType);
                }
            }
        }

        public void SetMin(int min)
        {
            stat_min = min;
        }

        public void SetMax(int max)
        {
            stat_max = max;
        }


        public bool IsSatisfy(PlayerBase player)
        {
            if(player == null) {
                return false;
            }

            // Bounds are ordered first, so min 120 with max 80 checks 80 to 120 inclusive.
            int min = stat_max < stat_min ? stat_max : stat_min;
            int max = stat_max < stat_min ? stat_min : stat_max;

            if(lstTypes != null && 0 < lstTypes.Count) {
                // Every chosen stat must be within the range. With stat A at 90, stat B at 130 and
                // a range of 80 to 120, B fails and the player is rejected even though A passes.
                foreach(var stat in lstTypes) {
                    int value = player.GetStat(stat);
                    if(value < min) {
                        return false;
                    }

                    if(max < value) {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Holds at most one chosen pitch detail type and an optional grade. It checks that the player
    /// carries that pitch in the slot the type maps to.
    /// </summary>
    public class PitchTerms
    {
        #region [Initialize].
        public PitchTerms()
        {
            lstTypes = new List<PlayerDefinePitch.PitchDetailType>();
            // 4개의 슬롯에 구종 체크.
            pitchflag.Active(0);
            pitchflag.Active(1);
            pitchflag.Active(2);
            pitchflag.Active(3);
            Reset();
        }
        #endregion

        #region [Properties].
        public List<PlayerDefinePitch.PitchDetailType> lstTypes { get; private set; }
        public PlayerFilter.GradeType pitchGrade { get; private set; }

        private Bit32Flag pitchflag = new Bit32Flag();

        /// <summary>
        /// An empty selection means no pitch filter, and SetType resets the grade to None when the
        /// selection empties.
        /// </summary>
        public bool isAll
        {
            get { return lstTypes.Count <= 0; }
        }

        /// <summary>
        /// With this at 1, SetType takes its else branch, so a new pick replaces the old one.
        /// </summary>
        public int addCount
        {
            get { return 1; }
        }
        #endregion

        #region [Public Method].
        public PitchTerms Clone()
        {
            PitchTerms node = new PitchTerms();
            foreach (var type in this.lstTypes) {
                node.lstTypes.Add(type);
            }
            node.pitchGrade = this.pitchGrade;
            return node;
        }

        public void Reset()
        {
            lstTypes.Clear();
            pitchGrade = PlayerFilter.GradeType.None;
        }

        public bool IsSatisfy(PlayerBase player)
        {
            if(player == null) {
                return false;
            }

            // 구종만 체크.
            if(lstTypes != null && 0 < lstTypes.Count) {
                // For each chosen type, the mapped slot must pass player.IsValidPitch and the
                // pitch ID in that slot must resolve in PlayerDefinePitchTBL. That row's
                // pitchDetailID must also equal the chosen type, because several types share one
                // slot. Any failure rejects the player.
                foreach(var type in lstTypes) {
                    // 해당 슬롯에 장착하고 있는지.
                    if(player.IsValidPitch(GetPitchType(type)) == false) {
                        return false;
                    }
                    // 해당 슬롯의 구종이 유효한지.
                    int tblID = player.GetPitchID(GetPitchType(type));
                    PlayerDefinePitch tblData = PlayerDefinePitchTBL.GetData(tblID);

                    if(tblData == null) {
                        // 구종이 없음.
                        return false;
                    }
                    if(tblData.pitchDetailID != type) {
                        // 원하는 구종이 아님.
                        return false;
                    }

                    // 등급 체크.
                    if(pitchGrade != PlayerFilter.GradeType.None) {
                        // The grade is checked only when it is set and the player's average for
                        // that pitch ID is above 0. An average of 0 or below skips the grade
                        // check, so the player passes on type alone.
                        int average = player.GetPitchAverage(player.GetPitchID(GetPitchType(type)));
                        if(0 < average) {
                            // The average is looked up in PlayerDefinePitchColorTBL, and that
                            // row's uID must equal the chosen grade's integer value.
                            PlayerDefinePitchGradeData tblGrade = PlayerDefinePitchColorTBL.GetData(average);
                            if(tblGrade == null) {
                                // 등급이 없음.
                                return false;
                            }

                            if(tblGrade.uID != (int)pitchGrade){
                                // 원하는 등급이 아님.
                                return false;
                            }
                        }
                    }
                }                
            }
            // Also reached when no type is chosen, so a grade with no type never rejects anyone.
            return true;
        }

        /// <summary>
        /// With addCount at 1, choosing the selected type clears it and choosing another replaces
        /// it. Example: [X] then SetType(Y) gives [Y], and a second SetType(Y) gives [].
        /// </summary>
        public void SetType(PlayerDefinePitch.PitchDetailType type)
        {
            if (1 < addCount) {
                if (lstTypes.Contains(type) == true) {
                    // 삭제.
                    lstTypes.Remove(type);                    
                }
                else {
                    if (lstTypes.Count < addCount) {
                        // 추가.
                        lstTypes.Add(type);
                    }
                }
            }
            else {
                if(lstTypes.Contains(type) == true) {
                    // 삭제.
                    lstTypes.Remove(type);
                }
                else {
                    lstTypes.Clear();
                    lstTypes.Add(type);
                }
            }

            // Deselecting drops the grade too, so the filter does not keep an unchecked grade once
            // its type is gone.
            if(isAll) {
                SetGrade(PlayerFilter.GradeType.None);                
            }
       
        }

        /// <summary>
        /// A grade may be set with no type chosen; it is then stored but not checked.
        /// </summary>
        public void SetGrade(PlayerFilter.GradeType type)
        {
            pitchGrade = type;
        }
        #endregion

        #region [Private Method].
        /// <summary>
        /// Maps a detail type to the slot it is read from, and several detail types share a slot.
        /// For example, Pitch9_SLV, Pitch11_S_CRV, Pitch13_SCR and Pitch15_C_CHU all map to Pitch1.
        /// Types not listed return PitchType.Max.
        /// </summary>
        private PitchType GetPitchType(PlayerDefinePitch.PitchDetailType pdType)
        {
            PlayerDefinePitch.PitchDetailType type = pdType;
            switch (type) {
                case PlayerDefinePitch.PitchDetailType.Pitch1_4FB  : return PitchType.Pitch1;
                case PlayerDefinePitch.PitchDetailType.Pitch2_CUT  : return PitchType.Pitch2;
                case PlayerDefinePitch.PitchDetailType.Pitch3_SLD  : return PitchType.Pitch3;
                case PlayerDefinePitch.PitchDetailType.Pitch4_CRV  : return PitchType.Pitch4;
                case PlayerDefinePitch.PitchDetailType.Pitch5_FRK  : return PitchType.Pitch5;
                case PlayerDefinePitch.PitchDetailType.Pitch6_SNK  : return PitchType.Pitch6;
                case PlayerDefinePitch.PitchDetailType.Pitch7_2FB  : return PitchType.Pitch7;
                case PlayerDefinePitch.PitchDetailType.Pitch8_CHG  : return PitchType.Pitch8;
                case PlayerDefinePitch.PitchDetailType.Pitch9_SLV  : return PitchType.Pitch1;
                case PlayerDefinePitch.PitchDetailType.Pitch10_K_CRV     : return PitchType.Pitch4;
                case PlayerDefinePitch.PitchDetailType.Pitch11_S_CRV: return PitchType.Pitch1;
                case PlayerDefinePitch.PitchDetailType.Pitch12_SPL: return PitchType.Pitch5;
                case PlayerDefinePitch.PitchDetailType.Pitch13_SCR: return PitchType.Pitch1;
                case PlayerDefinePitch.PitchDetailType.Pitch14_KNU: return PitchType.Pitch6;
                case PlayerDefinePitch.PitchDetailType.Pitch15_C_CHU: return PitchType.Pitch1;
                default:                               return PitchType.Max;
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds at most one chosen pitcher hand. A player passes when the selection is empty or
    /// contains the player's pitcherHand.
    /// </summary>
    public class PitcherHandTerms
    {
        #region [Initialize].
        public PitcherHandTerms()
        {
            lstTypes = new List<PlayerPitcherHand>();
            Reset();
        }
        #endregion

        #region [Properties].
        public List<PlayerPitcherHand> lstTypes { get; private set; }

        public bool isAll
        {
            get { return lstTypes.Count <= 0; }
        }

        public int addCount
        {
            get { return 1; }
        }
        #endregion

        #region [Public Method].
        public PitcherHandTerms Clone()
        {
            PitcherHandTerms node = new PitcherHandTerms();
            foreach (var type in this.lstTypes) {
                node.lstTypes.Add(type);
            }
            return node;
        }

        public void Reset()
        {
            lstTypes.Clear();
        }

        public bool IsSatisfy(PlayerBase player)
        {
            if(player == null) {
                return false;
            }

            if(isAll) {
                return true;
            }

            if(lstTypes != null && 0 < lstTypes.Count) {
                // Accepts on the first entry equal to the player's hand; reaching the end without
                // a match rejects.
                foreach(var type in lstTypes) {
                    if(player.pitcherHand == type) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// With addCount at 1, the else branch runs: choosing the selected hand clears it and
        /// choosing another replaces it.
        /// </summary>
        public void SetType(PlayerPitcherHand type)
        {
            if (1 < addCount) {
                if (lstTypes.Contains(type) == true) {
                    // 삭제.
                    lstTypes.Remove(type);
                }
                else {
                    if(lstTypes.Count < addCount) {
                        // 추가.
                        lstTypes.Add(type);
                    }
                }
            }
            else {
                if (lstTypes.Contains(type) == true) {
                    // 삭제.
                    lstTypes.Remove(type);
                }
                else {
                    lstTypes.Clear();
                    lstTypes.Add(type);
                }               
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds at most one chosen batter hand and matches it by the pair it belongs to rather than by
    /// exact value.
    /// </summary>
    public class BatterHandTerms
    {
        #region [Initialize].
        /// <summary>
        /// Unlike the other term classes, this constructor does not call Reset. The new list is
        /// already empty, which is the same state Reset produces.
        /// </summary>
        public BatterHandTerms()
        {
            lstTypes = new List<PlayerHand>();
        }
        #endregion

        #region [Properties].
        public List<PlayerHand> lstTypes { get; private set; }

        public bool isAll
        {
            get { return lstTypes.Count <= 0; }
        }

        public int addCount
        {
            get { return 1; }
        }
        #endregion

        #region [Public Method].
        public BatterHandTerms Clone()
        {
            BatterHandTerms node = new BatterHandTerms();
            foreach (var type in this.lstTypes) {
                node.lstTypes.Add(type);
            }
            return node;
        }

        public void Reset()
        {
            lstTypes.Clear();
        }

        public bool IsSatisfy(PlayerBase player)
        {
            if (player == null) {
                return false;
            }

            if (isAll) {
                return true;
            }

            if (lstTypes != null && 0 < lstTypes.Count) {
                foreach (var type in lstTypes) {
                    // Values are grouped in pairs that match each other: RTRH with LTRH, RTLH with
                    // LTLH, and RTBH with LTBH. Example: choosing LTRH accepts a player whose
                    // batterHand is RTRH. A chosen value outside these six matches nothing, so the
                    // player is rejected.
                    switch (type) {
                        case PlayerHand.RTRH:
                        case PlayerHand.LTRH:
                            if(player.batterHand == PlayerHand.RTRH || player.batterHand == PlayerHand.LTRH) {
                                return true;
                            }
                            break;
                        case PlayerHand.RTLH:
                        case PlayerHand.LTLH:
                            if (player.batterHand == PlayerHand.LTLH || player.batterHand == PlayerHand.RTLH) {
                                return true;
                            }
                            break;
                        case PlayerHand.RTBH:
                        case PlayerHand.LTBH:
                            if (player.batterHand == PlayerHand.RTBH || player.batterHand == PlayerHand.LTBH) {
                                return true;
                            }
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// With addCount at 1, choosing the selected hand clears it and choosing another replaces
        /// it.
        /// </summary>
        public void SetType(PlayerHand type)
        {
            if(1 < addCount){
                if (lstTypes.Contains(type) == true) {
                    // 삭제.
                    lstTypes.Remove(type);
                }
                else {
                    if (lstTypes.Count < addCount) {
                        // 추가.
                        lstTypes.Add(type);
                    }
                }
            }
            else {
                if(lstTypes.Contains(type) == true) {
                    // 삭제.
                    lstTypes.Remove(type);
                }
                else {
                    lstTypes.Clear();
                    lstTypes.Add(type);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds at most one chosen position and an optional grade, and checks the player's stat for
    /// that position.
    /// </summary>
    public class PositionTerms
    {
        #region [Initialize].
        public PositionTerms()
        {
            lstTypes = new List<PlayerPosition>();
            Reset();
        }
        #endregion

        #region [Properties].
        public List<PlayerPosition> lstTypes { get; private set; }

        public PlayerFilter.GradeType positionGrade { get; private set; }
        

        public bool isAll
        {
            get { return lstTypes.Count <= 0; }
        }

        public int addCount
        {
            get { return 1; }
        }
        #endregion

        #region [Public Method].
        public PositionTerms Clone()
        {
            PositionTerms node = new PositionTerms();
            foreach (var type in this.lstTypes) {
                node.lstTypes.Add(type);
            }
            node.positionGrade = this.positionGrade;
            return node;
        }

        public void Reset()
        {
            lstTypes.Clear();
            this.positionGrade = PlayerFilter.GradeType.None;
        }

        public bool IsSatisfy(PlayerBase player)
        {
            if (player == null) {
                return false;
            }

            if (isAll) {
                return true;
            }

            if (lstTypes != null && 0 < lstTypes.Count) {
                foreach (var type in lstTypes) {
                    // A stat of 0 or below rejects the player. A chosen position therefore
                    // requires a positive value there even when no grade is set.
                    int val = player.GetPositionStat(type);

                    // 능력치 유효성 체크.
                    if(val <= 0) {
                        return false;
                    }

                    // 등급 체크.
                    if(0 < (int)positionGrade) {
                        PlayerDefinePositionGradeData tblGrade = PlayerDefinePositionColorTBL.GetData(val);
                        if(tblGrade == null) {
                            // 등급이 없음.
                            return false;
                        }

                        if (tblGrade.uID != (int)positionGrade) {
                            // 원하는 등급이 아님.
                            return false;
                        }
                    }
                }   
            }
            return true;
        }

        public void SetType(PlayerPosition type)
        {
            if (1 < addCount) {
                if (lstTypes.Contains(type) == true) {
                    // 삭제.
                    lstTypes.Remove(type);
                }
                else {
                    if (lstTypes.Count < addCount) {
                        // 추가.
                        lstTypes.Add(type);
                    }
                }
            }
            else {
                if (lstTypes.Contains(type) == true) {
                    // 삭제.
                    lstTypes.Remove(type);
                }
                else {
                    lstTypes.Clear();
                    lstTypes.Add(type);
                }               
            }

            // Deselecting the last position also clears the grade, the same as PitchTerms.SetType.
            if(isAll) {
                SetGrade(PlayerFilter.GradeType.None);
            }
        }

        public void SetGrade(PlayerFilter.GradeType type)
        {
            this.positionGrade = type;
        }
        #endregion
    }

    /// <summary>
    /// Holds at most one check choice and tests it against player.playerData.foreigner.
    /// </summary>
    public class ForeignerTerms
    {
        #region [Initialize].
        public ForeignerTerms()
        {
            lstTypes = new List<PlayerFilter.CheckType>();
            Reset();
        }
        #endregion

        #region [Properties].
        public List<PlayerFilter.CheckType> lstTypes { get; private set; }

        public bool isAll
        {
            get { return lstTypes.Count <= 0; }
        }

        public int addCount
        {
            get { return 1; }
        }
        #endregion

        #region [Public Method].
        public ForeignerTerms Clone()
        {
            ForeignerTerms node = new ForeignerTerms();
            foreach (var type in this.lstTypes) {
                node.lstTypes.Add(type);
            }
            return node;
        }

        public void Reset()
        {
            lstTypes.Clear();
        }

        public bool IsSatisfy(PlayerBase player)
        {
            if (player == null) {
                return false;
            }

            if (isAll) {
                return true;
            }

            if (lstTypes != null && 0 < lstTypes.Count) {
                foreach (var type in lstTypes) {
                    // case1 requires foreigner to be above 0, and case2 requires it to be 0 or
                    // below. Any other CheckType value adds no condition, so the player passes.
                    switch (type) {
                        case PlayerFilter.CheckType.case1: {
                                // O
                                if (player.playerData.foreigner <= 0) {
                                    return false;
                                }
                            }
                            break;
                        case PlayerFilter.CheckType.case2: {
                                // X
                                if (0 < player.playerData.foreigner) {
                                    return false;
                                }
                            }
                            break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Choosing case1 while case2 is chosen replaces it. Both can never be required at once,
        /// which would otherwise reject every player.
        /// </summary>
        public void SetType(PlayerFilter.CheckType type)
        {
            if (1 < addCount) {
                if (lstTypes.Contains(type) == true) {
                    // 삭제.
                    lstTypes.Remove(type);
                }
                else {
                    if (lstTypes.Count < addCount) {
                        // 추가.
                        lstTypes.Add(type);
                    }
                }
            }
            else {
                if (lstTypes.Contains(type) == true) {
                    // 삭제.
                    lstTypes.Remove(type);
                }
                else {
                    lstTypes.Clear();
                    lstTypes.Add(type);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Same shape as ForeignerTerms, but tests player.isSpecialMotion instead.
    /// </summary>
    public class SpecialMotionTerms
    {
        #region [Initialize].
        public SpecialMotionTerms()
        {
            lstTypes = new List<PlayerFilter.CheckType>();
            Reset();
        }
        #endregion

        #region [Properties].
        public List<PlayerFilter.CheckType> lstTypes { get; private set; }

        public bool isAll
        {
            get { return lstTypes.Count <= 0; }
        }

        public int addCount
        {
            get { return 1; }
        }
        #endregion

        #region [Public Method].
        public SpecialMotionTerms Clone()
        {
            SpecialMotionTerms node = new SpecialMotionTerms();
            foreach (var type in this.lstTypes) {
                node.lstTypes.Add(type);
            }
            return node;
        }

        public void Reset()
        {
            lstTypes.Clear();
        }

        public bool IsSatisfy(PlayerBase player)
        {
            if (player == null) {
                return false;
            }

            if (isAll) {
                return true;
            }

            if (lstTypes != null && 0 < lstTypes.Count) {
                foreach (var type in lstTypes) {
                    // case1 requires isSpecialMotion to be true and case2 requires it to be false.
                    // Other values add no condition.
                    switch (type) {
                        case PlayerFilter.CheckType.case1: {
                                // O
                                if (player.isSpecialMotion == false) {
                                    return false;
                                }
                            }
                            break;
                        case PlayerFilter.CheckType.case2: {
                                // X
                                if (player.isSpecialMotion == true) {
                                    return false;
                                }
                            }
                            break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// With addCount at 1, a new choice replaces the old one, so case1 and case2 never both
        /// apply.
        /// </summary>
        public void SetType(PlayerFilter.CheckType type)
        {
            if (1 < addCount) {
                if (lstTypes.Contains(type) == true) {
                    // 삭제.
                    lstTypes.Remove(type);
                }
                else {
                    if (lstTypes.Count < addCount) {
                        // 추가.
                        lstTypes.Add(type);
                    }
                }
            }
            else {
                if (lstTypes.Contains(type) == true) {
                    // 삭제.
                    lstTypes.Remove(type);
                }
                else {
                    lstTypes.Clear();
                    lstTypes.Add(type);
                }
            }
        }
        #endregion
    }
}
