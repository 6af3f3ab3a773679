/*
 * Fills one row of the integrated ranking list from a pitcher or batter record. Either Apply
 * overload casts the IRecord to the type chosen by isPitcher, and does nothing further (except the
 * trailing SetBG in the second overload) when the cast fails. On success it renames the GameObject
 * and fills the player widgets through SetPlayerInfo. It then hands the record to uiRecord and
 * colours the row through SetBG. The first overload also assigns the ten record columns and, for
 * pitchers, overwrites the index label with a result title; the second shows team name and symbol
 * instead.
 */
using Unit;
using UnityEngine;

/// <summary>
/// 통합 랭킹 1~10위 기록 리스트 항목 UI.
/// </summary>
public class IntegrationPlayerRecordListItemUI : UIBase
{
    /// <summary> 라벨 - 타순,이닝, 결기록 카운트. </summary>
    [SerializeField]
    private UILabel label_Idx = null;

    /// <summary> 배경 스프라이트. </summary>
    [SerializeField]
    private UISprite sprite_RecordBG = null;

    /// <summary> 순위 배경 스프라이트. </summary>
    [SerializeField]
    private UISprite sprite_Rank = null;

    /// <summary> 선수 정보 UI. </summary>
    [SerializeField]
    private PlayerBaseUI uiPlayer = null;

    /// <summary> 선수 기록 UI. </summary>
    [SerializeField]
    private PlayerRecordUI uiRecord = null;

    /// <summary>
    /// Text labels recoloured by SetBG, which touches indexes 0 to 7, so the array needs at least
    /// eight entries.
    /// </summary>
    [SerializeField]
    private UILabel[] label_Record = null;

    /// <summary>
    /// 통합 랭킹 목록 화면에 데이터를 적용하고, 모드에 따라 표시할 목록 내 항목을 구성 처리 합니다.
    /// </summary>
    /// <param name="record"></param>
    /// <param name="isPitcher"></param>
    public void Apply(IRecord record, bool isPitcher, int slotNo, bool isUserTeamMark = false)
    {
        if (isPitcher)
        {
            // A failed cast leaves the row exactly as it was, including its background.
            var pitcherRecord = record as PitcherRecord;
            if (null != pitcherRecord)
            {
                // Pitchers always get a 000 prefix, so order 7 names the object "P[000.007]".
                name = string.Format("P[000.{0}]", pitcherRecord.order.ToString("000"));

                // Passing 1 as the order makes SetPlayerInfo print pitcherRecord.order in the
                // index label. SetPitcherTitle below replaces that text.
                SetPlayerInfo(pitcherRecord.playerUID,
                                pitcherRecord.order,
                                1,
                                pitcherRecord.position,
                                pitcherRecord.enchant,
                                pitcherRecord.breakValue);

                // Column types are set before uiRecord.Apply so the record is written into pitcher
                // columns.
                SetPitcherData();

                // Must run after SetPlayerInfo, because both write label_Idx and the last write
                // wins.
                SetPitcherTitle(pitcherRecord);
                SetBG(slotNo, isUserTeamMark);

                if (null != uiRecord)
                {
                    uiRecord.Apply(pitcherRecord);
                }
            }
        }
        else
        {
            var batterRecord = record as BatterRecord;
            if (null != batterRecord)
            {
                // Lineup 2, order 1 gives "B[002.01]".
                name = string.Format("B[{0}.{1}]", batterRecord.lineup.ToString("000"), batterRecord.order.ToString("00"));

                // The lineup is shown one-based. Order is passed through, so only orders 0 or 1
                // print a number: lineup 2, order 1 shows "3", order 2 shows "-".
                SetPlayerInfo(batterRecord.playerUID,
                                batterRecord.lineup + 1,
                                batterRecord.order,
                                batterRecord.position,
                                batterRecord.enchant,
                                batterRecord.breakValue);

                SetBatterData();

                SetBG(slotNo, isUserTeamMark);
                if (null != uiRecord)
                {
                    uiRecord.Apply(batterRecord);
                }
            }
        }
    }

    /// <summary>
    /// 통합 랭크 데이터에 있는 항목(투수, 타자 기록)에 데이터를 적용 처리 합니다.
    /// </summary>
    /// <param name="index"></param>
    /// <param name="record"> 투수, 타자 데이터 기록.</param>
    /// <param name="isPitcher"></param>
    public void Apply(int index, IRecord record, bool isPitcher, bool isMyTeamMark = false)
    {
        if (isPitcher)
        {
            var pitcherRecord = record as PitcherRecord;
            // Unlike the batter branch, this one also requires uiRecord before filling anything.
            if (null != pitcherRecord && null != uiRecord)
            {
                name = string.Format("P[000.{0}]", index.ToString("000"));

                // The caller's index replaces the record order as the shown number, and the order
                // is forced to 1 so the number is always printed.
                SetPlayerInfo(pitcherRecord.playerUID,
                                index,
                                1,
                                pitcherRecord.position,
                                pitcherRecord.enchant,
                                pitcherRecord.breakValue);

                // Team name and symbol fill the player widget here; this overload does not call
                // SetPitcherData or SetBatterData, so the column types stay as they were.
                SetTeamInfo(pitcherRecord.teamID);

                if (null != uiRecord)
                {
                    uiRecord.Apply(pitcherRecord);
                }
            }
        }
        else
        {
            var batterRecord = record as BatterRecord;
            if (null != batterRecord)
            {
                name = string.Format("B[{0}.{1}]", batterRecord.lineup.ToString("000"), batterRecord.order.ToString("00"));

                SetPlayerInfo(batterRecord.playerUID,
                                index,
                                1,
                                batterRecord.position,
                                batterRecord.enchant,
                                batterRecord.breakValue);

                SetTeamInfo(batterRecord.teamID);

                if (null != uiRecord)
                {
                    uiRecord.Apply(batterRecord);
                }
            }
        }

        // Runs even when the cast failed, so a mismatched record still recolours the row by index.
        SetBG(index, isMyTeamMark);
    }

    public void SetRecordType(int index, UnitEnum.PlayerRecord recType)
    {
        // uiRecord is not null-checked here.
        uiRecord.SetType(index, recType);
    }

    /// <summary>
    /// 선수 정보를 지정 합니다.
    /// </summary>
    /// <param name="pID"></param>
    private void SetPlayerInfo(int pID, int no, int order, int position, int enchant, byte breakValue)
    {
        // order above 1 shows "-"; order 0 or 1 shows no.
        UIUtil.SetLabel(label_Idx, (1 < order) ? "-" : no.ToString());

        // The card is built from the ID, enchant and break values, and the player widgets are
        // filled only when both the card and uiPlayer exist.
        PlayerBase pInfo = PlayerFactory.BuildNewCard(pID, enchant, breakValue);

        if (null != pInfo && null != uiPlayer)
        {
            uiPlayer.SetPlayerName(pInfo.name);
            uiPlayer.SetPlayerYear(pInfo, UnitEnum.Size.Large, true);
            uiPlayer.SetPlayerPosition((PlayerPosition)position, true);
            uiPlayer.SetPlayerEnchantEx(pInfo, UnitEnum.CardKind.FrontCard);
        }
    }

    /// <summary>
    /// 팀 정보를 지정 합니다.
    /// </summary>
    /// <param name="tID"></param>
    private void SetTeamInfo(int tID)
    {
        if (null != uiPlayer)
        {
            uiPlayer.SetTeamNameFromTeamID(tID);
            uiPlayer.SetTeamSymbolFromTeamID(tID);
        }
    }

    /// <summary>
    /// 투수 타이틀을 지정 합니다.
    /// </summary>
    /// <param name="record"></param>
    private void SetPitcherTitle(PitcherRecord record)
    {
        // Default title id, used when every count below is zero.
        int strTxt = 900191;

        // The checks are not exclusive and each one overwrites the last, so precedence runs Save >
        // Hold > Lose > Win. A record with one win and one save gets the Save id.
        if (0 < record.GetRecord(PitcherRecord.Type.Win))
        {
            strTxt = 900192;
        }

        if (0 < record.GetRecord(PitcherRecord.Type.Lose))
        {
            strTxt = 900193;
        }

        if (0 < record.GetRecord(PitcherRecord.Type.Hold))
        {
            strTxt = 900194;
        }

        if (0 < record.GetRecord(PitcherRecord.Type.Save))
        {
            strTxt = 900195;
        }

        UIUtil.SetLabel(label_Idx, strTxt);
    }

    private void SetPitcherData()
    {
        // Slots 0 to 9 each receive one pitcher record type. The order fixes which column shows
        // which stat.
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

    private void SetBatterData()
    {       
        // Batter counterpart of SetPitcherData, again filling slots 0 to 9.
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


    private void SetBG(int slotNo, bool isUserTeamMark)
    {
        // The user's own team row gets distinct background and text colours; every other row uses
        // the default pair.
        if (isUserTeamMark)
        {
            UIUtil.SetColor(sprite_RecordBG, CustomColor.Color_20); // 전체 배경
            for (int i = 0; i < 8; i++)
            {
                UIUtil.SetColor(label_Record[i], CustomColor.Color_07);
            }            
        }
        else
        {
            UIUtil.SetColor(sprite_RecordBG, CustomColor.Color_09); // 전체 배경
            for (int i = 0; i < 8; i++)
            {
                UIUtil.SetColor(label_Record[i], CustomColor.Color_04);
            }
        }
        
        // The rank sprite is coloured by slot number, independent of the team mark.
        UIUtil.SetColor(sprite_Rank, GetColorByRankBG(slotNo));
    }

    private UIColor GetColorByRankBG(int rank)
    {
        // Slots 1, 2 and 3 each get their own colour, and any other value, including 0 or
        // negative, falls to Color_08.
        if (3 == rank)
        {
            return new UIColor(132, 68, 53);
        }
        else if (2 == rank)
        {
            return CustomColor.Color_04;
        }
        else if(1 == rank)
        {
            return new UIColor(170, 141, 83);
        }

        return CustomColor.Color_08;
    }
}
