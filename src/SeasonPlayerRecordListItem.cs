/*
 * Fills one row of a season player-record list from a pitcher or batter record: the GameObject
 * name, the player card info, the column record types and values, and the colors. The first Apply
 * serves lineup-style lists and numbers the row from the record's own order or lineup; for
 * pitchers that number is then replaced by a title. The second Apply serves ranked lists: it
 * numbers by the given index, shows the player's team and colors the rank sprite by that index.
 * When the record's type does not match isPitcher, the cast yields null and that branch's body is
 * skipped.
 */
using System;
using UnityEngine;
using Unit;

public class SeasonPlayerRecordListItem : UIBase
{
    [SerializeField]
    private UILabel label_Idx;
    [SerializeField]
    private UISprite sprite_RecordBG;
    [SerializeField]
    private UISprite sprite_Rank;
    [SerializeField]
    private PlayerBaseUI uiPlayer;
    [SerializeField]
    private PlayerRecordUI uiRecord;
    [SerializeField]
    private UILabel[] label_Record;


    /// <summary>
    /// slotNo only picks the rank sprite color through GetColorByRankBG; isUserTeamMark switches
    /// the row and column colors.
    /// </summary>
    public void Apply(IRecord record, bool isPitcher, int slotNo, bool isUserTeamMark = false)
    {
        if (isPitcher)
        {
            PitcherRecord pRecord = record as PitcherRecord;
            if (pRecord != null)
            {
                // The order is zero-padded, so order 5 gives the name "P[000.005]".
                base.name = string.Format("P[000.{0}]", pRecord.order.ToString("000"));
                // Order 1 makes SetPlayerInfo show the pitcher's order, but SetPitcherTitle runs
                // after it and overwrites label_Idx, so the title is what remains.
                SetPlayerInfo(pRecord.playerUID, pRecord.order, 1, pRecord.position, pRecord.enchant, pRecord.breakValue);
                SetPitcherData();
                SetPitcherTitle(pRecord);
                SetBG(slotNo, isUserTeamMark);

                if (null != uiRecord)
                {
                    uiRecord.Apply(pRecord);
                }
            }
        }
        else
        {
            BatterRecord bRecord = record as BatterRecord;
            if (bRecord != null)
            {
                // Lineup 2 and order 1 give the name "B[002.01]".
                base.name = string.Format("B[{0}.{1}]", bRecord.lineup.ToString("000"), bRecord.order.ToString("00"));
                // The number shown is lineup + 1, so lineup 0 displays "1".
                SetPlayerInfo(bRecord.playerUID, (bRecord.lineup + 1), bRecord.order, bRecord.position, bRecord.enchant, bRecord.breakValue);
                SetBatterData();
                SetBG(slotNo, isUserTeamMark);

                if (null != uiRecord)
                {
                    uiRecord.Apply(bRecord);
                }
            }
        }
    }

    public void Apply(int index, IRecord record, bool isPitcher, bool isMyTeamMark = false)
    {
        if (isPitcher)
        {
            PitcherRecord pRecord = record as PitcherRecord;
            // Unlike the batter branch, the pitcher branch needs uiRecord before it changes
            // anything.
            if( (pRecord != null) && (null != uiRecord))
            {
                base.name = string.Format("P[000.{0}]", index.ToString("000"));
                // Passing order 1 makes label_Idx always show index.
                SetPlayerInfo(pRecord.playerUID, index, 1, pRecord.position, pRecord.enchant, pRecord.breakValue);
                SetTeamInfo(pRecord.teamID);

                if (null != uiRecord)                
                {
                    uiRecord.Apply(pRecord);
                }
            }
        }
        else
        {
            BatterRecord bRecord = record as BatterRecord;
            if (bRecord != null)
            {
                base.name = string.Format("B[{0}.{1}]", bRecord.lineup.ToString("000"), bRecord.order.ToString("00"));
                SetPlayerInfo(bRecord.playerUID, index, 1, bRecord.position, bRecord.enchant, bRecord.breakValue);
                SetTeamInfo(bRecord.teamID);

                if (null != uiRecord)
                {
                    uiRecord.Apply(bRecord);
                }
            }
        }

        // Runs even when the cast failed; index also acts as the rank that picks the rank sprite
        // color.
        SetBG(index, isMyTeamMark);
    }

    public void SetRecordType(int index, UnitEnum.PlayerRecord recType)
    {
        uiRecord.SetType(index, recType); 
    }

    private void SetPlayerInfo(int pID, int no, int order, int position, int enchant, byte breakValue)
    {
        // Shows "-" when order is above 1, otherwise the number: order 2 gives "-", while order 1
        // with no 4 gives "4".
        UIUtil.SetLabel(label_Idx, (1 < order) ? "-" : no.ToString());
        // The card is built from the player ID, enchant and break value; if it is null or uiPlayer
        // is missing, only the index label changes.
        PlayerBase cardData = PlayerFactory.BuildNewCard(pID, enchant, breakValue, 0);
        if( (cardData != null) && (null != uiPlayer) )
        {
            uiPlayer.SetPlayerName(cardData.name);
            uiPlayer.SetPlayerYear(cardData, UnitEnum.Size.Large);
            uiPlayer.SetPlayerPosition((PlayerPosition)position);   
            uiPlayer.SetPlayerEnchantEx(cardData, UnitEnum.CardKind.FrontCard);
        }     
    }

    private void SetTeamInfo(int tID)
    {
        if (uiPlayer != null)
        {
            uiPlayer.SetTeamNameFromTeamID(tID, UnitEnum.Language.English);
            uiPlayer.SetTeamSymbolFromTeamID(tID);
        }
    }

    /// <summary>
    /// Each later check overrides the earlier ones, so the priority is Save, then Hold, Lose, Win
    /// and finally the default; a pitcher with both a win and a save gets 900195.
    /// </summary>
    private void SetPitcherTitle(PitcherRecord record)
    {
        int stringID = 900191;
        if (0 < record.GetRecord(PitcherRecord.Type.Win))    stringID = 900192;
        if (0 < record.GetRecord(PitcherRecord.Type.Lose))   stringID = 900193;
        if (0 < record.GetRecord(PitcherRecord.Type.Hold))   stringID = 900194;
        if (0 < record.GetRecord(PitcherRecord.Type.Save))   stringID = 900195;

        UIUtil.SetLabel(label_Idx, stringID);
    }

    /// <summary>
    /// Binds the ten columns to pitching stats in a fixed order; uiRecord must be assigned.
    /// </summary>
    private void SetPitcherData()
    {
        uiRecord.SetType(0, UnitEnum.PlayerRecord.P_ERA);
        uiRecord.SetType(1, UnitEnum.PlayerRecord.P_Inning);
        uiRecord.SetType(2, UnitEnum.PlayerRecord.P_PRuns);
        uiRecord.SetType(3, UnitEnum.PlayerRecord.P_PHit);
        uiRecord.SetType(4, UnitEnum.PlayerRecord.P_PHomerun);
        uiRecord.SetType(5, UnitEnum.PlayerRecord.P_PStrikeOut);
        uiRecord.SetType(6, UnitEnum.PlayerRecord.P_Balls);
        uiRecord.SetType(7, UnitEnum.PlayerRecord.P_BallD);
        uiRecord.SetType(8, UnitEnum.PlayerRecord.P_OBA);
        uiRecord.SetType(9, UnitEnum.PlayerRecord.P_WHIP);
    }

    /// <summary>
    /// Binds the ten columns to batting stats in a fixed order; uiRecord must be assigned.
    /// </summary>
    private void SetBatterData()
    {
        uiRecord.SetType(0, UnitEnum.PlayerRecord.B_AVG);
        uiRecord.SetType(1, UnitEnum.PlayerRecord.B_AB);
        uiRecord.SetType(2, UnitEnum.PlayerRecord.B_HIT);
        uiRecord.SetType(3, UnitEnum.PlayerRecord.B_Homerun);
        uiRecord.SetType(4, UnitEnum.PlayerRecord.B_RBI);
        uiRecord.SetType(5, UnitEnum.PlayerRecord.B_Runs);
        uiRecord.SetType(6, UnitEnum.PlayerRecord.B_Balls);
        uiRecord.SetType(7, UnitEnum.PlayerRecord.B_StealSuccess);
        uiRecord.SetType(8, UnitEnum.PlayerRecord.B_SLG);
        uiRecord.SetType(9, UnitEnum.PlayerRecord.B_OBP);
    }

    /// <summary>
    /// Recolors only the first eight entries of label_Record, so the array must hold at least eight
    /// labels.
    /// </summary>
    private void SetBG(int slotNo, bool isUserTeamMark)
    {
        if( isUserTeamMark )
        {
            UIUtil.SetColor(sprite_RecordBG, CustomColor.Color_20);
            for(int i = 0; i< 8; i++)
            {
                UIUtil.SetColor(label_Record[i], CustomColor.Color_07);
            }
        }
        else
        {
            UIUtil.SetColor(sprite_RecordBG, CustomColor.Color_09);
            for (int i = 0; i < 8; i++)
            {
                UIUtil.SetColor(label_Record[i], CustomColor.Color_04);
            }
        }

        UIUtil.SetColor(sprite_Rank, GetColorByRankBG(slotNo));          
    }

    /// <summary>
    /// Ranks 1, 2 and 3 get their own colors; any other value, including 0, falls back to Color_08.
    /// </summary>
    private UIColor GetColorByRankBG(int rank)
    {
        if (rank == 3)
            return new UIColor(132, 68, 53);
        else if (rank == 2)
            return CustomColor.Color_04;
        else if (rank == 1)
            return new UIColor(170, 141, 83);

        return CustomColor.Color_08;
    }
}
