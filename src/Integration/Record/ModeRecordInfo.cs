/*
 * Holds one game mode's records for a team and turns them into sorted leaderboards. The
 * constructor prepares an empty other-result tally and a team total. ApplyGameRecord then folds
 * each game's TeamRecord in: every batter and pitcher line feeds the total, while for the user's
 * team only lines whose card is still owned are kept per player, rebased to the card's current
 * enchant. ApplyRankingRecord builds a ranking over this object. GetSortBatterRecord and
 * GetSortPitcherRecord filter through their IsValid checks and return a newly sorted list per
 * statistic.
 */
using System.Collections.Generic;

namespace Integration.Record
{
    /// <summary>
    /// Extends TeamRecord, whose batterRecords, pitcherRecords, teamID and Add methods hold and
    /// fill the per-player data this class reads.
    /// </summary>
    public class ModeRecordInfo : TeamRecord
    {
        /// <summary>
        /// mode is stored raw. uID, tID and isUser go to TeamRecord, and the same uID and tID also
        /// seed the team total.
        /// </summary>
        public ModeRecordInfo(int mode, int uID, int tID, bool isUser) : base(uID, tID, isUser)
        {
            this.mode = mode;
            otherRecord = new OtherRecord();

            totalRecord = null;
            totalRecord = new TeamTotalRecord(uID, tID);
        }

        public int mode { get; private set; }

        /// <summary>
        /// Casts the stored int directly, so mode must match an IntegrationRecordSubScene.Type
        /// value for modeType and serverType to be meaningful.
        /// </summary>
        public IntegrationRecordSubScene.Type modeType { get { return (IntegrationRecordSubScene.Type)mode; } }

        /// <summary>
        /// Recomputed through SetInfo.ConvertByServerModeType on every read; nothing is cached.
        /// </summary>
        public LoadType serverType { get { return SetInfo.ConvertByServerModeType(modeType); } }
        public OtherRecord otherRecord { get; private set; }
        public TeamTotalRecord totalRecord { get; private set; }

        /// <summary>
        /// Stays null until ApplyRankingRecord runs.
        /// </summary>
        public IntegrationRecRanking recRanking { get; private set; }

        public void ApplyOtherRecord(int win, int lose, int draw)
        {
            otherRecord.Reset(win, lose, draw);
        }

        /// <summary>
        /// Only the margin reaches OtherRecord: a 5 to 3 game passes 2, a 3 to 5 game passes -2 and
        /// a tie passes 0, so the raw scores are not kept here.
        /// </summary>
        public void ApplyOtherResult(int userTeamScore, int aiTeamScore)
        {
            otherRecord.Result(userTeamScore - aiTeamScore);
        }

        /// <summary>
        /// Merges one game's TeamRecord into this mode. isUserTeam turns on the ownership check
        /// against CardManager; for other teams every line is added as it comes.
        /// </summary>
        public void ApplyGameRecord(TeamRecord record, bool isUserTeam)
        {
            foreach (var bRecord in record.batterRecords)
            {
                // The total takes the line before any ownership check, so it still counts players
                // whose card is dropped below. It also gets the original line, never the rebased
                // clone.
                if (totalRecord != null)
                    totalRecord.Add(bRecord);

                BatterRecord cloneRecord = bRecord;
                if (isUserTeam)
                {
                    PlayerBase data = Singleton<CardManager>.Inst.FindCard(cloneRecord.uID);
                    // Skips the line when no card has this uID or the card now holds a different
                    // player than subID, so sold or replaced cards gain no per-player record.
                    if (data == null || data.playerID != cloneRecord.subID)
                        continue;
                    //강화값이 다른경우 해당 강화 정보로 기록 정보를 변경시킴(새로운 고유식별자 생길수도 있으니 clone으로 만듬, 강화의 과정은 하나의 카드를 지웠다 다시 추가하는 개념, 이게 싫으면 Add를 따로 만드는 수밖에...Add는 고유식별자 인자도 받는 Add여서)
                    if (data.playerEnchant != cloneRecord.enchant)
                    {
                        // Cloning leaves the incoming game record unchanged; only the copy takes
                        // the card's current enchant and breakValue, and its position is kept.
                        // Example: a line recorded at enchant 2 for a card now at enchant 3 is
                        // added as a clone with enchant 3.
                        cloneRecord = cloneRecord.Clone();
                        cloneRecord.SetBaseInfo(data.playerEnchant, cloneRecord.position, data.breakValue);
                    }
                }
                // Reached for every line of a non-user team, and for user lines that passed the
                // card check.
                AddBatterRecord(cloneRecord);
            }

            foreach (var pRecord in record.pitcherRecords)
            {
                // Same steps as the batter loop: the total first, then the ownership filter and
                // enchant rebase for the user's team.
                if (totalRecord != null)
                    totalRecord.Add(pRecord);

                PitcherRecord cloneRecord = pRecord;
                if (isUserTeam)
                {
                    PlayerBase data = Singleton<CardManager>.Inst.FindCard(cloneRecord.uID);
                    if (data == null || data.playerID != cloneRecord.subID)
                        continue;
                    //강화값이 다른경우 해당 강화 정보로 기록 정보를 변경시킴(새로운 고유식별자 생길수도 있으니 clone으로 만듬, 강화의 과정은 하나의 카드를 지웠다 다시 추가하는 개념, 이게 싫으면 Add를 따로 만드는 수밖에...Add는 고유식별자 인자도 받는 Add여서)
                    if (data.playerEnchant != cloneRecord.enchant)
                    {
                        cloneRecord = cloneRecord.Clone();
                        cloneRecord.SetBaseInfo(data.playerEnchant, cloneRecord.position, data.breakValue);
                    }
                }

                AddPitcherRecord(cloneRecord);
            }

            // streakRecords may be null, unlike the batter and pitcher lists, which are iterated
            // without a check.
            if (record.streakRecords != null)
            {
                foreach (var streakRecord in record.streakRecords)
                    CopyStreakRecord(streakRecord, true);
            }
        }

        /// <summary>
        /// Builds the total from the stored records only when none exists, so lines already folded
        /// in by ApplyGameRecord are not counted twice. Both ids passed to TeamTotalRecord are
        /// teamID.
        /// </summary>
        public void ApplyTeamRecord()
        {
            if (totalRecord == null)
            {
                totalRecord = new TeamTotalRecord(teamID, teamID);
                foreach (var bRecord in batterRecords)
                    totalRecord.Add(bRecord);
                foreach (var pRecord in pitcherRecords)
                    totalRecord.Add(pRecord);
            }
        }

        public void ApplyRankingRecord()
        {
            // Each call discards the previous ranking and builds a fresh one from this object,
            // with 5 passed to Init as given.
            recRanking = new IntegrationRecRanking(this.mode);
            recRanking.Init(this, 5);
        }

        /// <summary>
        /// Returns null when there are no pitcher records and an empty list when none pass
        /// IsValidPitcherRecord. Sorting happens on a new list, so pitcherRecords keeps its order.
        /// </summary>
        public List<PitcherRecord> GetSortPitcherRecord(UnitEnum.PlayerRecord recType)
        {
            if (pitcherRecords != null && pitcherRecords.Count > 0)
            {
                List<PitcherRecord> records = new List<PitcherRecord>();
                foreach (PitcherRecord record in pitcherRecords)
                {
                    // A recType that IsValidPitcherRecord does not list, such as any batter type,
                    // filters every record out, so the result is an empty list.
                    if (IsValidPitcherRecord(recType, record))
                    {
                        records.Add(record);
                    }
                }

                // An unlisted recType leaves the order unchanged.
                switch (recType)
                {
                    case UnitEnum.PlayerRecord.P_Game:        // 등판
                        // List.Sort is not stable, so pitchers that compare equal may come back in
                        // any order.
                        records.Sort(PitcherRecord.CompareByGame);
                        break;
                    case UnitEnum.PlayerRecord.P_Outs:        // 투구회
                        records.Sort(PitcherRecord.CompareByOuts);
                        break;
                    case UnitEnum.PlayerRecord.P_Win:         // 승리
                        records.Sort(PitcherRecord.CompareByWin);
                        break;
                    case UnitEnum.PlayerRecord.P_Lose:        // 패배
                        records.Sort(PitcherRecord.CompareByLose);
                        break;
                    case UnitEnum.PlayerRecord.P_Hold:        // 홀드
                        records.Sort(PitcherRecord.CompareByHold);
                        break;
                    case UnitEnum.PlayerRecord.P_Save:        // 세이브
                        records.Sort(PitcherRecord.CompareBySave);
                        break;

                    case UnitEnum.PlayerRecord.P_OpponentBat: // 상대 타석수
                        records.Sort(PitcherRecord.CompareByOpponentBat);
                        break;
                    case UnitEnum.PlayerRecord.P_SacrificeHit:// 희생번트
                        records.Sort(PitcherRecord.CompareBySacrificeHit);
                        break;
                    case UnitEnum.PlayerRecord.P_PHit:        // 피안타
                        records.Sort(PitcherRecord.CompareByPHit);
                        break;
                    case UnitEnum.PlayerRecord.P_PHomerun:    // 피홈런
                        records.Sort(PitcherRecord.CompareByPHomerun);
                        break;
                    case UnitEnum.PlayerRecord.P_PRuns:       // 실점
                        records.Sort(PitcherRecord.CompareByPRuns);
                        break;
                    case UnitEnum.PlayerRecord.P_PStrikeOut:     // 탈삼진
                        records.Sort(PitcherRecord.CompareByPStrikeOut);
                        break;
                    case UnitEnum.PlayerRecord.P_Balls:       // 사사구
                        records.Sort(PitcherRecord.CompareByBalls);
                        break;
                    case UnitEnum.PlayerRecord.P_BallD:       // 사구
                        records.Sort(PitcherRecord.CompareByBallD);
                        break;
                    case UnitEnum.PlayerRecord.P_QS:          // QS
                        records.Sort(PitcherRecord.CompareByQS);
                        break;
                    case UnitEnum.PlayerRecord.P_CG:          // CG
                        records.Sort(PitcherRecord.CompareByCG);
                        break;
                    case UnitEnum.PlayerRecord.P_SHO:         // SHO
                        records.Sort(PitcherRecord.CompareBySHO);
                        break;
                    case UnitEnum.PlayerRecord.P_Inning:      // 이닝
                        records.Sort(PitcherRecord.CompareByInning);
                        break;
                    case UnitEnum.PlayerRecord.P_BSD:         // BS
                        records.Sort(PitcherRecord.CompareByBSD);
                        break;

                    case UnitEnum.PlayerRecord.P_ERA:         // 방어율
                        records.Sort(PitcherRecord.CompareByERA);
                        break;
                    case UnitEnum.PlayerRecord.P_OBA:         // 피안타율
                        records.Sort(PitcherRecord.CompareByOBA);
                        break;
                    case UnitEnum.PlayerRecord.P_WHIP:        // WHIP
                        records.Sort(PitcherRecord.CompareByWHIP);
                        break;
                }

                return records;
            }
            return null;
        }

        /// <summary>
        /// Every pitcher needs at least one game. Win, Lose, Hold, Save, OpponentBat, QS, CG and
        /// SHO then need their own count above zero. Every other listed type, including ERA, OBA
        /// and WHIP, needs at least one out instead.
        /// </summary>
        bool IsValidPitcherRecord(UnitEnum.PlayerRecord type, PitcherRecord record)
        {
            if (record.GetRecord(PitcherRecord.Type.Game) > 0)
            {
                switch (type)
                {
                    case UnitEnum.PlayerRecord.P_Game:        // 등판
                        return true;
                    case UnitEnum.PlayerRecord.P_Outs:        // 투구회
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;
                    case UnitEnum.PlayerRecord.P_Win:         // 승리
                        return record.GetRecord(PitcherRecord.Type.Win) > 0;
                    case UnitEnum.PlayerRecord.P_Lose:        // 패배
                        return record.GetRecord(PitcherRecord.Type.Lose) > 0;
                    case UnitEnum.PlayerRecord.P_Hold:        // 홀드
                        return record.GetRecord(PitcherRecord.Type.Hold) > 0;
                    case UnitEnum.PlayerRecord.P_Save:        // 세이브
                        return record.GetRecord(PitcherRecord.Type.Save) > 0;

                    case UnitEnum.PlayerRecord.P_OpponentBat: // 상대 타석수
                        return record.GetRecord(PitcherRecord.Type.OpponentBat) > 0;
                    case UnitEnum.PlayerRecord.P_SacrificeHit:// 희생번트
                        // SacrificeHit, PHit, PHomerun, PRuns, PStrikeOut, Balls and BallD all
                        // gate on Outs rather than their own stat. A pitcher with outs but none of
                        // that stat still appears, with a zero value.
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;
                    case UnitEnum.PlayerRecord.P_PHit:        // 피안타
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;
                    case UnitEnum.PlayerRecord.P_PHomerun:    // 피홈런
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;
                    case UnitEnum.PlayerRecord.P_PRuns:       // 실점
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;
                    case UnitEnum.PlayerRecord.P_PStrikeOut:     // 탈삼진
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;
                    case UnitEnum.PlayerRecord.P_Balls:       // 사사구
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;
                    case UnitEnum.PlayerRecord.P_BallD:       // 사구
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;
                    case UnitEnum.PlayerRecord.P_QS:          // QS
                        return record.GetRecord(PitcherRecord.Type.QS) > 0;
                    case UnitEnum.PlayerRecord.P_CG:          // CG
                        return record.GetRecord(PitcherRecord.Type.CG) > 0;
                    case UnitEnum.PlayerRecord.P_SHO:         // SHO
                        return record.GetRecord(PitcherRecord.Type.SHO) > 0;
                    case UnitEnum.PlayerRecord.P_Inning:      // 이닝
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;
                    case UnitEnum.PlayerRecord.P_BSD:         // BS
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;

                    case UnitEnum.PlayerRecord.P_ERA:         // 방어율
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;
                    case UnitEnum.PlayerRecord.P_OBA:         // 피안타율
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;
                    case UnitEnum.PlayerRecord.P_WHIP:        // WHIP
                        return record.GetRecord(PitcherRecord.Type.Outs) > 0;
                }
            }

            // Reached when the pitcher has no games or the type is not listed. Example: Game 1
            // with Outs 0 is kept for P_Game but dropped for P_ERA and every other Outs-gated
            // type.
            return false;
        }

        /// <summary>
        /// Like the pitcher version, this sorts and returns a new filtered list, so the stored
        /// batterRecords order is never changed. It returns null when there are no batter records
        /// and an empty list when none qualify.
        /// </summary>
        public List<BatterRecord> GetSortBatterRecord(UnitEnum.PlayerRecord recType)
        {
            if (batterRecords != null && batterRecords.Count > 0)
            {
                List<BatterRecord> records = new List<BatterRecord>();
                foreach (BatterRecord record in batterRecords)
                {
                    if (IsValidBatterRecord(recType, record))
                    {
                        records.Add(record);
                    }
                }

                // A pitcher or other unlisted recType never sorts any records, because
                // IsValidBatterRecord has already rejected them all and the list is empty.
                switch (recType)
                {
                    case UnitEnum.PlayerRecord.B_Game:       // 경기
                        // List.Sort is not stable, so batters that compare equal may come back in
                        // any order.
                        records.Sort(BatterRecord.CompareByGame);
                        break;
                    case UnitEnum.PlayerRecord.B_Bat:        // 타석
                        records.Sort(BatterRecord.CompareByBat);
                        break;
                    case UnitEnum.PlayerRecord.B_SacrificeHit:// 희생번트
                        records.Sort(BatterRecord.CompareBySacrificeHit);
                        break;
                    case UnitEnum.PlayerRecord.B_Hit1:       // 1루타
                        records.Sort(BatterRecord.CompareByHit1);
                        break;
                    case UnitEnum.PlayerRecord.B_Hit2:       // 2루타
                        records.Sort(BatterRecord.CompareByHit2);
                        break;
                    case UnitEnum.PlayerRecord.B_Hit3:       // 3루타
                        records.Sort(BatterRecord.CompareByHit3);
                        break;
                    case UnitEnum.PlayerRecord.B_Homerun:    // 홈런
                        records.Sort(BatterRecord.CompareByHomerun);
                        break;
                    case UnitEnum.PlayerRecord.B_RBI:        // 타점
                        records.Sort(BatterRecord.CompareByRBI);
                        break;
                    case UnitEnum.PlayerRecord.B_Runs:       // 득점
                        records.Sort(BatterRecord.CompareByRuns);
                        break;
                    case UnitEnum.PlayerRecord.B_StrikeOut:     // 삼진
                        records.Sort(BatterRecord.CompareByStrikeOut);
                        break;
                    case UnitEnum.PlayerRecord.B_Balls:      // 사사구
                        records.Sort(BatterRecord.CompareByBalls);
                        break;
                    case UnitEnum.PlayerRecord.B_BallD:      // 사구
                        records.Sort(BatterRecord.CompareByBallD);
                        break;
                    case UnitEnum.PlayerRecord.B_StealTry:   // 도루시도
                        records.Sort(BatterRecord.CompareByStealTry);
                        break;
                    case UnitEnum.PlayerRecord.B_StealSuccess:// 도루성공율
                        records.Sort(BatterRecord.CompareByStealSuccess);
                        break;

                    case UnitEnum.PlayerRecord.B_AB:         // 타수
                        records.Sort(BatterRecord.CompareByAB);
                        break;
                    case UnitEnum.PlayerRecord.B_HIT:        // 안타
                        records.Sort(BatterRecord.CompareByHIT);
                        break;
                    case UnitEnum.PlayerRecord.B_AVG:        // 타율
                        records.Sort(BatterRecord.CompareByAVG);
                        break;
                    case UnitEnum.PlayerRecord.B_OBP:        // 출루율
                        records.Sort(BatterRecord.CompareByOBP);
                        break;
                    case UnitEnum.PlayerRecord.B_SLG:        // 장타율
                        records.Sort(BatterRecord.CompareBySLG);
                        break;
                    case UnitEnum.PlayerRecord.B_OPS:        // 출루율+장타율
                        records.Sort(BatterRecord.CompareByOPS);
                        break;
                }

                return records;
            }
            return null;
        }

        /// <summary>
        /// A batter qualifies only with at least one game. The rate stats (AVG, OBP, SLG, OPS)
        /// need plate appearances, not a nonzero value of the stat itself. AB and HIT read the
        /// computed properties. Any other type returns false.
        /// </summary>
        bool IsValidBatterRecord(UnitEnum.PlayerRecord type, BatterRecord record)
        {
            // Example: Game 2 with Bat 0 is kept only for B_Game. It fails every other type,
            // including the rate stats, which gate on Bat.
            if (record.GetRecord(BatterRecord.Type.Game) > 0)
            {
                switch (type)
                {
                    case UnitEnum.PlayerRecord.B_Game:       // 경기
                        return true;
                    case UnitEnum.PlayerRecord.B_Bat:        // 타석
                        return record.GetRecord(BatterRecord.Type.Bat) > 0;
                    case UnitEnum.PlayerRecord.B_SacrificeHit:// 희생번트
                        return record.GetRecord(BatterRecord.Type.SacrificeHit) > 0;
                    case UnitEnum.PlayerRecord.B_Hit1:       // 1루타
                        return record.GetRecord(BatterRecord.Type.Hit1) > 0;
                    case UnitEnum.PlayerRecord.B_Hit2:       // 2루타
                        return record.GetRecord(BatterRecord.Type.Hit2) > 0;
                    case UnitEnum.PlayerRecord.B_Hit3:       // 3루타
                        return record.GetRecord(BatterRecord.Type.Hit3) > 0;
                    case UnitEnum.PlayerRecord.B_Homerun:    // 홈런
                        return record.GetRecord(BatterRecord.Type.Homerun) > 0;
                    case UnitEnum.PlayerRecord.B_RBI:        // 타점
                        return record.GetRecord(BatterRecord.Type.RBI) > 0;
                    case UnitEnum.PlayerRecord.B_Runs:       // 득점
                        return record.GetRecord(BatterRecord.Type.Runs) > 0;
                    case UnitEnum.PlayerRecord.B_StrikeOut:     // 삼진
                        return record.GetRecord(BatterRecord.Type.StrikeOut) > 0;
                    case UnitEnum.PlayerRecord.B_Balls:      // 사사구
                        return record.GetRecord(BatterRecord.Type.Balls) > 0;
                    case UnitEnum.PlayerRecord.B_BallD:      // 사구
                        return record.GetRecord(BatterRecord.Type.BallD) > 0;
                    case UnitEnum.PlayerRecord.B_StealTry:   // 도루시도
                        return record.GetRecord(BatterRecord.Type.StealTry) > 0;
                    case UnitEnum.PlayerRecord.B_StealSuccess:// 도루성공율
                        // B_StealSuccess gates on successes, so a batter with steal tries but no
                        // successes is left out of that list.
                        return record.GetRecord(BatterRecord.Type.StealSuccess) > 0;

                    case UnitEnum.PlayerRecord.B_AB:         // 타수
                        return record.AB > 0;
                    case UnitEnum.PlayerRecord.B_HIT:        // 안타
                        return record.HIT > 0;
                    case UnitEnum.PlayerRecord.B_AVG:        // 타율
                        return record.GetRecord(BatterRecord.Type.Bat) > 0;
                    case UnitEnum.PlayerRecord.B_OBP:        // 출루율
                        return record.GetRecord(BatterRecord.Type.Bat) > 0;
                    case UnitEnum.PlayerRecord.B_SLG:        // 장타율
                        return record.GetRecord(BatterRecord.Type.Bat) > 0;
                    case UnitEnum.PlayerRecord.B_OPS:        // 출루율+장타율
                        return record.GetRecord(BatterRecord.Type.Bat) > 0;
                }
            }

            return false;
        }
    }
}
