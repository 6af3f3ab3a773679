/*
 * Fills a set of baseball stat labels from one player record. PlayerRecordUI keeps an array of
 * RecordUI slots, built either by FindUIs, which probes the hierarchy for child objects named
 * after each UnitEnum.PlayerRecord value, or by AddUI with labels handed in; Apply then passes the
 * same IRecord to every slot. Each slot routes by the record's recordType: Real records read
 * PlayerBaseRecord fields of a RealRecord, while Batter, Pitcher and Total records, and a null
 * record, go through SetDefault, or through SetSimple when isSimple is set. On the game path
 * batter stats read a BatterRecord first and a TotalRecord second, pitcher stats a PitcherRecord
 * then a TotalRecord, and a stat with no matching source falls back to a zero string. Slots must
 * be built and typed before Apply, because each slot's enum_Type alone decides which stat it
 * shows.
 */
using UnityEngine;
using System;

namespace Unit
{
    /// <summary>
    /// One label pair showing a single stat: enum_Type picks the stat, label_Value receives its
    /// formatted value and label_Name its display name. The public fields can come from Unity
    /// serialization, from FindUIs, or be assigned directly by PlayerRecordUI.AddUI.
    /// </summary>
    [Serializable]
    public class RecordUI
    {
        /// <summary>
        /// Every display method switches on this value (ApplyReal, SetDefault, SetSimple, and
        /// GetValue through GetSimpleCount), and Apply also uses it to fetch the name text from
        /// Manage.Utility.GetRecordName.
        /// </summary>
        public UnitEnum.PlayerRecord enum_Type;
        /// <summary>
        /// Receives the formatted number; FindUIs overwrites it with the component found on a child
        /// named Label_RecordValue.
        /// </summary>
        public UILabel label_Value = null;
        /// <summary>
        /// Receives the stat name, rewritten on every Apply after the value; FindUIs overwrites it
        /// from a child named Label_RecordName.
        /// </summary>
        public UILabel label_Name = null;
        /// <summary>
        /// When true, game records go through SetSimple, which shows listed counting stats through
        /// Manage.Utility.GetRecordUnitValue and leaves every other type to SetDefault; Real
        /// records ignore this flag. Slots created by PlayerRecordUI start with it false.
        /// </summary>
        public bool isSimple = false;
        
        /// <summary>
        /// Leaves each field at its initializer, so enum_Type holds the enum's zero value until
        /// SetType is called.
        /// </summary>
        public RecordUI()
        {
        }
        /// <summary>
        /// Both lookups replace whatever labels the slot already held, so calling this after labels
        /// were assigned directly discards those assignments.
        /// </summary>
        public void FindUIs(Transform root)
        {
            label_Value = GameObjectUtil.FindChildComponentByName<UILabel>(root, "Label_RecordValue");
            label_Name = GameObjectUtil.FindChildComponentByName<UILabel>(root, "Label_RecordName");
        }

        /// <summary>
        /// Routes one record into the value label, then sets the name label. Only a non-null record
        /// whose recordType is Real takes ApplyReal; a null record or any other type goes to
        /// ApplyGame, where every typed view stays null for a null record and the stat shows its
        /// zero fallback. The name does not depend on the record, so it is shown even when the
        /// record is null.
        /// </summary>
        public void Apply(IRecord record)
        {
            // The null test comes first because recordType is read from the record itself.
            if (record != null && record.recordType == RecordType.Real)
            {
                ApplyReal(record);
            }
            else
            {
                ApplyGame(record);
            }

            // Done after the value on both paths; the text comes only from enum_Type.
            UIUtil.SetLabel(label_Name, Manage.Utility.GetRecordName(enum_Type));
        }

        /// <summary>
        /// Game-side dispatch: the compact count form when isSimple is set, the full format
        /// otherwise.
        /// </summary>
        private void ApplyGame(IRecord record)
        {
            if (isSimple)
            {
                SetSimple(record);
            }
            else
            {
                SetDefault(record);
            }
        }

        /// <summary>
        /// Maps the slot type onto a PlayerBaseRecord field of a RealRecord. Only the types listed
        /// have a value on this path; any other type, such as B_Game or B_OPS, shows "-" instead of
        /// the "0" SetDefault uses for unlisted types.
        /// </summary>
        private void ApplyReal(IRecord record)
        {
            switch (enum_Type)
            {
                case UnitEnum.PlayerRecord.B_Homerun:
                    // Counting stats print with plain ToString, and "0" is the text used when the
                    // record is null.
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.HOMERUN).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_RBI:
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.RBI).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_StealSuccess:
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.SB).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_AB:
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.AB).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_HIT:
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.HIT).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_AVG:
                    // Rate stats keep three decimals, so an average of 0.3 prints as "0.300", and
                    // the null fallback has the same width.
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.AVG).ToString("0.000") : "0.000");
                    break;
                case UnitEnum.PlayerRecord.P_ERA:
                    // ERA uses two decimals, so 2.5 prints as "2.50".
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.ERA).ToString("0.00") : "0.00");
                    break;
                case UnitEnum.PlayerRecord.P_Inning:
                    // Innings come from RealRecord.InningString, which is already text, so no
                    // number format is applied here.
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).InningString : "0");
                    break;
                case UnitEnum.PlayerRecord.P_Win:
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.WIN).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_Lose:
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.LOSE).ToString() : "0");
                    break;
               
                case UnitEnum.PlayerRecord.P_Save:
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.SAVE).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_PStrikeOut:
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.SO).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_Hold:
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.HOLD).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_Balls:
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.Balls).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_Balls:
                    // P_Balls reads its own PlayerBaseRecord.P_Balls field, kept apart from the
                    // batter-side Balls used for B_Balls.
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.P_Balls).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_WHIP:
                    // WHIP shares ERA's two-decimal format.
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.WHIP).ToString("0.00") : "0.00");
                    break;
                case UnitEnum.PlayerRecord.B_Runs:
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.Runs).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_OBP:
                    // OBP and SLG below use the same three-decimal format as AVG.
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.OBP).ToString("0.000") : "0.000");
                    break;
                case UnitEnum.PlayerRecord.B_SLG:
                    UIUtil.SetLabel(label_Value, record != null ? (record as RealRecord).GetRecord(PlayerBaseRecord.SLG).ToString("0.000") : "0.000");
                    break;
                // Unsupported types show "-" so the label is never left with a stale value from an
                // earlier record.
                default:
                    UIUtil.SetLabel(label_Value, "-");
                    break;
            }
        }
        /// <summary>
        /// Full-format display for Batter, Pitcher and Total records. Three typed views are taken
        /// from the record, and since each depends on a different recordType, at most one is
        /// non-null. Batter (B_) stats read the BatterRecord, then the TotalRecord, then print "0";
        /// pitcher (P_) stats read the PitcherRecord, then the TotalRecord. So a Batter record
        /// asked for P_Win prints "0", while a Total record can answer both sides.
        /// </summary>
        private void SetDefault(IRecord record)
        {
            // The as cast goes with the recordType check: if the runtime class does not match the
            // tag, as gives null and the stat falls through to the next source instead of
            // throwing.
            BatterRecord batterrecord = record != null && record.recordType == RecordType.Batter ? (record as BatterRecord) : null;
            PitcherRecord pitcherrecord = record != null && record.recordType == RecordType.Pitcher ? (record as PitcherRecord) : null;
            TotalRecord totalrecord = record != null && record.recordType == RecordType.Total ? (record as TotalRecord) : null;
           
            switch (enum_Type)
            {
        
                case UnitEnum.PlayerRecord.B_Game:
                    // Raw counters are read through GetRecord with a BatterRecord.Type key, which
                    // BatterRecord and TotalRecord both accept.
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Game).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Game).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_Bat:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Bat).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Bat).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_SacrificeHit:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.SacrificeHit).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.SacrificeHit).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_Hit1:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Hit1).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Hit1).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_Hit2:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Hit2).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Hit2).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_Hit3:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Hit3).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Hit3).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_Homerun:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Homerun).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Homerun).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_RBI:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.RBI).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.RBI).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_Runs:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Runs).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Runs).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_StrikeOut:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.StrikeOut).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.StrikeOut).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_Balls:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Balls).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Balls).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_BallD:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.BallD).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.BallD).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_StealTry:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.StealTry).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.StealTry).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_StealSuccess:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.StealSuccess).ToString() : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.StealSuccess).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_AB:
                    // AB, HIT and the rate stats below are properties rather than GetRecord keys,
                    // on both record classes.
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.AB.ToString() : totalrecord != null ? totalrecord.AB.ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_HIT:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.HIT.ToString() : totalrecord != null ? totalrecord.HIT.ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.B_AVG:
                    // Three decimals for batting rates, e.g. an average of 0.25 prints as "0.250";
                    // the no-source fallback keeps that width as "0.000".
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.AVG.ToString("0.000") : totalrecord != null ? totalrecord.AVG.ToString("0.000") : "0.000");
                    break;
                case UnitEnum.PlayerRecord.B_OBP:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.OBP.ToString("0.000") : totalrecord != null ? totalrecord.OBP.ToString("0.000") : "0.000");
                    break;
                case UnitEnum.PlayerRecord.B_SLG:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.SLG.ToString("0.000") : totalrecord != null ? totalrecord.SLG.ToString("0.000") : "0.000");
                    break;
                case UnitEnum.PlayerRecord.B_OPS:
                    UIUtil.SetLabel(label_Value, batterrecord != null ? batterrecord.OPS.ToString("0.000") : totalrecord != null ? totalrecord.OPS.ToString("0.000") : "0.000");
                    break;
                case UnitEnum.PlayerRecord.P_Game:
                    // Pitcher counters use PitcherRecord.Type keys, which PitcherRecord and
                    // TotalRecord both accept, with the same fallback order as the batter side.
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Game).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Game).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_Outs:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Outs).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Outs).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_Win:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Win).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Win).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_Lose:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Lose).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Lose).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_Hold:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Hold).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Hold).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_Save:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Save).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Save).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_OpponentBat:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.OpponentBat).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.OpponentBat).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_SacrificeHit:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.SacrificeHit).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.SacrificeHit).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_PHit:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.PHit).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.PHit).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_PHomerun:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.PHomerun).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.PHomerun).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_PRuns:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.PRuns).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.PRuns).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_PStrikeOut:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.PStrikeOut).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.PStrikeOut).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_Balls:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Balls).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Balls).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_BallD:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.BallD).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.BallD).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_QS:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.QS).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.QS).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_CG:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.CG).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.CG).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_SHO:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.SHO).ToString() : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.SHO).ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_Inning:
                    // Innings are shown as the InningString text built by either record class
                    // rather than formatted here; the fallback is "0".
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.InningString : totalrecord != null ? (totalrecord.InningString) : "0");
                    break;
                case UnitEnum.PlayerRecord.P_BSD:
                    // The same stat is named BSD on PitcherRecord and P_BSD on TotalRecord.
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.BSD.ToString() : totalrecord != null ? totalrecord.P_BSD.ToString() : "0");
                    break;
                case UnitEnum.PlayerRecord.P_ERA:
                    // ERA and WHIP use two decimals; OBA uses three, like the batting rates.
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.ERA.ToString("0.00") : totalrecord != null ? totalrecord.ERA.ToString("0.00") : "0.00");
                    break;
                case UnitEnum.PlayerRecord.P_OBA:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.OBA.ToString("0.000") : totalrecord != null ? totalrecord.OBA.ToString("0.000") : "0.000");
                    break;
                case UnitEnum.PlayerRecord.P_WHIP:
                    UIUtil.SetLabel(label_Value, pitcherrecord != null ? pitcherrecord.WHIP.ToString("0.00") : totalrecord != null ? totalrecord.WHIP.ToString("0.00") : "0.00");
                    break;
                // Unlisted types print "0" on this path, unlike the "-" of ApplyReal.
                default:
                    UIUtil.SetLabel(label_Value, "0");
                    break;
            }
        }
        /// <summary>
        /// Compact display: the listed counting stats go through GetSimpleCount, which turns the
        /// value into an int and formats it with Manage.Utility.GetRecordUnitValue. Every other
        /// type goes to SetDefault and is shown in full format, including AVG, OBP, SLG, OPS, ERA,
        /// WHIP, P_Inning and counters that are not listed here, such as B_Hit1 or B_SacrificeHit.
        /// </summary>
        private void SetSimple(IRecord record)
        {
            switch (enum_Type)
            {
                case UnitEnum.PlayerRecord.P_Game:
                case UnitEnum.PlayerRecord.P_Win:
                case UnitEnum.PlayerRecord.P_Lose:
                case UnitEnum.PlayerRecord.P_Save:
                case UnitEnum.PlayerRecord.P_PHit:
                case UnitEnum.PlayerRecord.P_PHomerun:
                case UnitEnum.PlayerRecord.P_PRuns:
                case UnitEnum.PlayerRecord.P_PStrikeOut:
                case UnitEnum.PlayerRecord.P_Balls:
                case UnitEnum.PlayerRecord.P_QS:
                case UnitEnum.PlayerRecord.P_CG:
                case UnitEnum.PlayerRecord.P_SHO:
                case UnitEnum.PlayerRecord.P_Hold:
                case UnitEnum.PlayerRecord.B_Game:
                case UnitEnum.PlayerRecord.B_Bat:
                case UnitEnum.PlayerRecord.B_Hit2:
                case UnitEnum.PlayerRecord.B_Hit3:
                case UnitEnum.PlayerRecord.B_Homerun:
                case UnitEnum.PlayerRecord.B_RBI:
                case UnitEnum.PlayerRecord.B_Runs:
                case UnitEnum.PlayerRecord.B_StrikeOut:
                case UnitEnum.PlayerRecord.B_Balls:
                case UnitEnum.PlayerRecord.B_StealSuccess:
                case UnitEnum.PlayerRecord.B_AB:
                case UnitEnum.PlayerRecord.B_HIT:
                    // GetValue uses the same source order as SetDefault, so a record from the
                    // wrong side still gives 0 here, which is then passed to the formatter.
                    UIUtil.SetLabel(label_Value, GetSimpleCount(record));
                    break;
            
                default:
                    SetDefault(record);
                    break;
            }
        }
        private bool IsSimpleCount()
        {
            switch (enum_Type)
            {

                case UnitEnum.PlayerRecord.B_Homerun:
                case UnitEnum.PlayerRecord.B_RBI:
                case UnitEnum.PlayerRecord.B_StealSuccess:
                case UnitEnum.PlayerRecord.B_HIT:
                case UnitEnum.PlayerRecord.P_Win:
                case UnitEnum.PlayerRecord.P_Save:
                case UnitEnum.PlayerRecord.P_PStrikeOut:
                case UnitEnum.PlayerRecord.P_Hold:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Reads the stat as a float from GetValue and truncates it toward zero with the int cast,
        /// so 12.0 becomes 12 and any fraction is dropped before the shared formatter turns it into
        /// text.
        /// </summary>
        private string GetSimpleCount(IRecord record)
        {
            int value = (int)GetValue(enum_Type, record);
            return Manage.Utility.GetRecordUnitValue(value);
        }
        /// <summary>
        /// Numeric counterpart of SetDefault: the same typed views, the same per-stat order
        /// (side-specific record first, TotalRecord second), and 0 when no source matches or the
        /// type is unlisted. Results are returned as float so that counters and rates share one
        /// return type; GetSimpleCount passes enum_Type as the type argument.
        /// </summary>
        private float GetValue(UnitEnum.PlayerRecord type, IRecord record)
        {
            BatterRecord batterrecord = record != null && record.recordType == RecordType.Batter ? (record as BatterRecord) : null;
            PitcherRecord pitcherrecord = record != null && record.recordType == RecordType.Pitcher ? (record as PitcherRecord) : null;
            TotalRecord totalrecord = record != null && record.recordType == RecordType.Total ? (record as TotalRecord) : null;
           
            switch (type)
            {
                case UnitEnum.PlayerRecord.B_Game:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Game) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Game) : 0;
                case UnitEnum.PlayerRecord.B_Bat:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Bat) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Bat) : 0;
                case UnitEnum.PlayerRecord.B_SacrificeHit:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.SacrificeHit) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.SacrificeHit) : 0;
                case UnitEnum.PlayerRecord.B_Hit1:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Hit1) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Hit1) : 0;
                case UnitEnum.PlayerRecord.B_Hit2:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Hit2) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Hit2) : 0;
                case UnitEnum.PlayerRecord.B_Hit3:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Hit3) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Hit3) : 0;
                case UnitEnum.PlayerRecord.B_Homerun:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Homerun) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Homerun) : 0;
                case UnitEnum.PlayerRecord.B_RBI:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.RBI) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.RBI) : 0;
                case UnitEnum.PlayerRecord.B_Runs:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Runs) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Runs) : 0;
                case UnitEnum.PlayerRecord.B_StrikeOut:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.StrikeOut) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.StrikeOut) : 0;
                case UnitEnum.PlayerRecord.B_Balls:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.Balls) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.Balls) : 0;
                case UnitEnum.PlayerRecord.B_BallD:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.BallD) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.BallD) : 0;
                case UnitEnum.PlayerRecord.B_StealTry:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.StealTry) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.StealTry) : 0;
                case UnitEnum.PlayerRecord.B_StealSuccess:
                    return batterrecord != null ? batterrecord.GetRecord(BatterRecord.Type.StealSuccess) : totalrecord != null ? totalrecord.GetRecord(BatterRecord.Type.StealSuccess) : 0;
                case UnitEnum.PlayerRecord.B_AB:
                    return batterrecord != null ? batterrecord.AB : totalrecord != null ? totalrecord.AB : 0;
                case UnitEnum.PlayerRecord.B_HIT:
                    return batterrecord != null ? batterrecord.HIT : totalrecord != null ? totalrecord.HIT : 0;
                case UnitEnum.PlayerRecord.B_AVG:
                    return batterrecord != null ? batterrecord.AVG : totalrecord != null ? totalrecord.AVG : 0;
                case UnitEnum.PlayerRecord.B_OBP:
                    return batterrecord != null ? batterrecord.OBP : totalrecord != null ? totalrecord.OBP : 0;
                case UnitEnum.PlayerRecord.B_SLG:
                    return batterrecord != null ? batterrecord.SLG : totalrecord != null ? totalrecord.SLG : 0;
                case UnitEnum.PlayerRecord.B_OPS:
                    return batterrecord != null ? batterrecord.OPS : totalrecord != null ? totalrecord.OPS : 0;
                case UnitEnum.PlayerRecord.P_Game:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Game) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Game) : 0;
                case UnitEnum.PlayerRecord.P_Outs:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Outs) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Outs) : 0;
                case UnitEnum.PlayerRecord.P_Win:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Win) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Win) : 0;
                case UnitEnum.PlayerRecord.P_Lose:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Lose) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Lose) : 0;
                case UnitEnum.PlayerRecord.P_Hold:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Hold) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Hold) : 0;
                case UnitEnum.PlayerRecord.P_Save:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Save) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Save) : 0;
                case UnitEnum.PlayerRecord.P_OpponentBat:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.OpponentBat) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.OpponentBat) : 0;
                case UnitEnum.PlayerRecord.P_SacrificeHit:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.SacrificeHit) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.SacrificeHit) : 0;
                case UnitEnum.PlayerRecord.P_PHit:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.PHit) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.PHit) : 0;
                case UnitEnum.PlayerRecord.P_PHomerun:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.PHomerun) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.PHomerun) : 0;
                case UnitEnum.PlayerRecord.P_PRuns:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.PRuns) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.PRuns) : 0;
                case UnitEnum.PlayerRecord.P_PStrikeOut:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.PStrikeOut) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.PStrikeOut) : 0;
                case UnitEnum.PlayerRecord.P_Balls:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.Balls) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.Balls) : 0;
                case UnitEnum.PlayerRecord.P_BallD:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.BallD) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.BallD) : 0;
                case UnitEnum.PlayerRecord.P_QS:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.QS) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.QS) : 0;
                case UnitEnum.PlayerRecord.P_CG:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.CG) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.CG) : 0;
                case UnitEnum.PlayerRecord.P_SHO:
                    return pitcherrecord != null ? pitcherrecord.GetRecord(PitcherRecord.Type.SHO) : totalrecord != null ? totalrecord.GetRecord(PitcherRecord.Type.SHO) : 0;
                case UnitEnum.PlayerRecord.P_Inning:
                    // Unlike SetDefault, innings here come from the numeric Inning property, not
                    // from InningString.
                    return pitcherrecord != null ? pitcherrecord.Inning : totalrecord != null ? totalrecord.Inning : 0;
                case UnitEnum.PlayerRecord.P_BSD:
                    return pitcherrecord != null ? pitcherrecord.BSD : totalrecord != null ? totalrecord.P_BSD : 0;
                case UnitEnum.PlayerRecord.P_ERA:
                    return pitcherrecord != null ? pitcherrecord.ERA : totalrecord != null ? totalrecord.ERA : 0;
                case UnitEnum.PlayerRecord.P_OBA:
                    return pitcherrecord != null ? pitcherrecord.OBA : totalrecord != null ? totalrecord.OBA : 0;
                case UnitEnum.PlayerRecord.P_WHIP:
                    return pitcherrecord != null ? pitcherrecord.WHIP : totalrecord != null ? totalrecord.WHIP : 0;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Changes which stat the slot shows; the labels keep their old text until the next Apply.
        /// </summary>
        public void SetType(UnitEnum.PlayerRecord type)
        {
            this.enum_Type = type;
        }
    }
    /// <summary>
    /// Panel of RecordUI slots that all show stats from the same record. The records array grows by
    /// one slot at a time as FindUIs, AddUIs or AddUI find or receive labels, and its order is the
    /// order in which slots were added.
    /// </summary>
    [Serializable]
    public class PlayerRecordUI : UIBase
    {
        /// <summary>
        /// Null until the first slot is added, and reset to null by FindUIs before a rebuild; Apply
        /// and SetType treat null and empty alike and do nothing.
        /// </summary>
        public RecordUI[] records = null;
        public PlayerRecordUI()
        {

        }

        /// <summary>
        /// Rebuilds the slot list from the hierarchy. Each enum value from B_Game up to, but not
        /// including, Max is tried in turn, so slots end up in enum order and only types with a
        /// matching child object get a slot; values numbered below B_Game are never tried.
        /// </summary>
        public void FindUIs()
        {
            records = null;
            for (UnitEnum.PlayerRecord i = UnitEnum.PlayerRecord.B_Game; i < UnitEnum.PlayerRecord.Max; i++)
            {
                AddUIs(i);
            }
        }
        public void AddUIs(UnitEnum.PlayerRecord type)
        {
            // The child must be named exactly as the enum member, e.g. a child called B_AVG
            // becomes a slot of type B_AVG; if no such child is found, nothing is added.
            GameObject obj = GameObjectUtil.FindChildByName(this.gameObject, type.ToString());
            if (obj != null)
            {
                // Null and empty arrays both restart as a one-element array; otherwise
                // Array.Resize copies into an array one longer and the new last element is filled.
                // Types are not checked for duplicates, so adding the same type twice gives two
                // slots that are both updated on Apply.
                if (records == null || records.Length == 0)
                {
                    records = new RecordUI[]
               {
                    new RecordUI()
               };
                }
                else
                {
                    Array.Resize(ref records, records.Length + 1);
                    records[records.Length - 1] = new RecordUI();
                }
                // The type is set first, then the labels are looked up under the found object as
                // Label_RecordValue and Label_RecordName.
                records[records.Length - 1].SetType(type);
                records[records.Length - 1].FindUIs(obj.transform);
            }

        }
        /// <summary>
        /// Adds a slot from labels the caller already holds instead of searching the hierarchy. The
        /// call is skipped only when both labels are null; if just one is null, the slot is still
        /// added with that label null.
        /// </summary>
        public void AddUI(UnitEnum.PlayerRecord type, UILabel label_Value, UILabel label_Name)
        {
            if (label_Value == null && label_Name == null)
            {
                return;
            }
            if (records == null || records.Length == 0)
            {
                records = new RecordUI[]
                {
                    new RecordUI()
                };
            }
            else
            {
                Array.Resize(ref records, records.Length + 1);
                records[records.Length - 1] = new RecordUI();
            }
            records[records.Length - 1].SetType(type);
            records[records.Length - 1].label_Value = label_Value;
            records[records.Length - 1].label_Name = label_Name;
        }

        /// <summary>
        /// Hands the same record to each slot in array order. Each slot picks its own stat and path
        /// from its enum_Type and isSimple, so one call refreshes the whole panel. A null record is
        /// passed through unchanged, and the slots show their fallbacks.
        /// </summary>
        public void Apply(IRecord record)
        {
            if (records == null || records.Length <= 0)
            {
                return;
            }
            for (int i = 0; i < records.Length; i++)
            {
                records[i].Apply(record);
            }
        }

        /// <summary>
        /// Changes the type of an existing slot by its position; an index at or past the end is
        /// ignored. Only the upper bound is checked, so a negative index reaches the array access,
        /// which throws IndexOutOfRangeException.
        /// </summary>
        public void SetType(int index, UnitEnum.PlayerRecord type)
        {
            if (records == null || records.Length <= 0)
            {
                return;
            }
            if (index < records.Length)
            {
                records[index].SetType(type);
            }
        }
    }
}
