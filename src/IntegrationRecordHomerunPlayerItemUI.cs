/*
 * Shows one homerun-race ranking card: a title for the record category, the rank badge, the player
 * and the record value, or an empty state when no data exists. SetType stores the category first,
 * and Apply then reads it for the title and the record text. Apply runs the title, rank, player
 * and record steps in turn, while Reset redraws only the rank badge. The two nested serializable
 * helpers hold their own Inspector-assigned widgets. RecordInfoUI formats the value, and
 * SubRankDescUI maps a rank number to label text, colours and decoration.
 */
using Manage;
using UnityEngine;

/// <summary>
/// 홈런 랭킹 선수 항목 화면 UI.
/// </summary>
public class IntegrationRecordHomerunPlayerItemUI : UIBase
{
    /// <summary>
    /// Receives the category name chosen in SetTitle.
    /// </summary>
    [SerializeField]
    private UILabel label_Title = null;

    /// <summary>
    /// 선수 순위 정보
    /// </summary>
    [SerializeField]
    private SubRankDescUI uiSubRank = null;

    /// <summary> 
    /// 선수 정보
    /// </summary>
    [SerializeField]
    private Unit.PlayerBaseUI unit_Player = null;

    /// <summary>
    /// 홈런 기록 타입 별 세팅.
    /// </summary>
    [SerializeField]
    private RecordInfoUI uiRecord = null;

    /// <summary>
    /// 데이터 없음 표시를 위한 데이터 활성 객체.
    /// </summary>
    [SerializeField]
    private GameObject rootPlayerGroup = null;

    /// <summary>
    /// 데이터 없음 표시를 위한 데이터 비활성 객체.
    /// </summary>
    [SerializeField]
    private GameObject rootEmptyGroup = null;

    /// <summary>
    /// 홈런 기록 타입.
    /// </summary>
    public Integration.Record.HomerunType recType { get; private set; }

    /// <summary>
    /// 홈런 기록 타입 지정.
    /// </summary>
    /// <param name="type"></param>
    public void SetType(Integration.Record.HomerunType type)
    {
        // Only stored here; nothing is redrawn until the next Apply.
        recType = type;
    }

    /// <summary>
    /// 홈런 랭킹 정보를 UI에 표시.
    /// </summary>
    /// <param name="homerunInfo"></param>
    public void Apply(Integration.Record.HomerunRacePlayerRecord homerunInfo)
    {
        // SetTitle and SetRecordUI read recType, so SetType must come first or the default enum
        // value is used.
        SetTitle();
        SetSubRank(homerunInfo);
        SetPlayerBaseUI(homerunInfo);
        SetRecordUI(recType, homerunInfo);
    }

    /// <summary>
    /// Leaves the title, player and record widgets as they are and recolours only the rank badge
    /// for rankNo.
    /// </summary>
    public void Reset(int rankNo)
    {
        SetSubRank(rankNo);
    }

    /// <summary>
    /// 홈런 기록 타이틀(제목) 표시.
    /// </summary>
    private void SetTitle()
    {
        string recName = string.Empty;
        // A recType outside the four cases leaves the title empty.
        switch(recType)
        {
            case Integration.Record.HomerunType.Point: recName = Utility.GetString(940026); break;
            case Integration.Record.HomerunType.Distance: recName = Utility.GetString(940027); break;
            case Integration.Record.HomerunType.Homerun: recName = Utility.GetString(940028); break;
            case Integration.Record.HomerunType.Combo: recName = Utility.GetString(940029); break;
        }
        UIUtil.SetLabel(label_Title, recName);
    }

    /// <summary>
    /// 하위 순위 정보 표시.
    /// </summary>
    private void SetSubRank(Integration.Record.HomerunRacePlayerRecord homerunInfo)
    {
        // A null record skips the rank update, so the badge keeps its previous rank.
        if (uiSubRank != null && homerunInfo != null)
        {
            uiSubRank.Apply(homerunInfo.rankNo);
        }
    }

    /// <summary>
    /// 하위 순위 정보 표시.
    /// </summary>
    private void SetSubRank(int rankNo)
    {
        if (uiSubRank != null)
        {
            uiSubRank.Apply(rankNo);
        }
    }

    /// <summary>
    /// 선수 기본 정보 표시.
    /// </summary>
    private void SetPlayerBaseUI(Integration.Record.HomerunRacePlayerRecord homerunInfo)
    {
        // A null record hides the player group and shows the empty group. Each root is toggled
        // only when assigned.
        bool isValidData = (null != homerunInfo);

        if (null != rootPlayerGroup)
            UIUtil.SetActive(rootPlayerGroup, isValidData);

        if (null != rootEmptyGroup)
            UIUtil.SetActive(rootEmptyGroup, !isValidData);

        if (homerunInfo != null)
        {
            // The card is built from the ID alone, without enchant or break values.
            PlayerBase pInfo = PlayerFactory.BuildNewCard(homerunInfo.plyaerID);
            if (pInfo != null)
            {
                // unit_Player is not null-checked, so it must be assigned whenever data is
                // present.
                unit_Player.Apply(pInfo);
            }
        }
    }

    /// <summary>
    /// 기록 표시.
    /// </summary>
    private void SetRecordUI(Integration.Record.HomerunType recType, Integration.Record.HomerunRacePlayerRecord homerunInfo)
    {
        if (uiRecord != null)
        {
            uiRecord.Apply(recType, homerunInfo);
        }
    }


    /// <summary>
    /// Each instance runs in one of two modes set in the Inspector. In title mode it writes both
    /// the category name and the value. Otherwise it writes only the value, or "-" when data is
    /// missing.
    /// </summary>
    [System.Serializable]
    public class RecordInfoUI
    {
        [SerializeField]
        private UILabel label_RecName = null;
        [SerializeField]
        private UILabel label_RecValue = null;
        [SerializeField]
        private bool isRecordTitle = false;


        public void Apply(Integration.Record.HomerunType recType, Integration.Record.HomerunRacePlayerRecord data)
        {
            SetRecord(recType, data);
        }

        private void SetRecord(Integration.Record.HomerunType recType, Integration.Record.HomerunRacePlayerRecord data)
        {
            if (data != null)
            {
                if (isRecordTitle)
                    SetRecordTitle(recType, data.recordValue);
                else
                    UIUtil.SetLabel(label_RecValue, GetSimpleCount(data.recordValue));
            }
            else // 데이터가 기록에 없을 경우.
            {
                // In title mode missing data changes nothing, so the old name and value stay on
                // screen.
                if (!isRecordTitle)
                    UIUtil.SetLabel(label_RecValue, "-");
            }
        }

        private void SetRecordTitle(Integration.Record.HomerunType recType, int recVal)
        {
            // The builder is created fresh, so clearing its length does nothing; the result is
            // just the formatted value.
            System.Text.StringBuilder recordText = new System.Text.StringBuilder();
            recordText.Length = 0;

            UIUtil.SetLabel(label_RecName, GetRecName(recType));
            recordText.Append(GetSimpleCount(recVal));

            UIUtil.SetLabel(label_RecValue, recordText.ToString());
        }

        private string GetRecName(Integration.Record.HomerunType recType)
        {
            switch (recType)
            {
                case Integration.Record.HomerunType.Point   : return Utility.GetString(940051);
                case Integration.Record.HomerunType.Distance: return Utility.GetString(940052);
                case Integration.Record.HomerunType.Homerun : return Utility.GetString(940053);
                case Integration.Record.HomerunType.Combo   : return Utility.GetString(940054);
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Formatting of the raw value is left entirely to Utility.GetRecordUnitValue.
        /// </summary>
        private string GetSimpleCount(int recVal)
        {
            return Utility.GetRecordUnitValue(recVal);
        }
    }

    /// <summary>
    /// Apply drives all five visual steps from one rank number, and each helper picks colours from
    /// ContentsColorTBL by rank.
    /// </summary>
    [System.Serializable]
    public class SubRankDescUI
    {
        [SerializeField]
        private UISprite    sprite_BG = null;

        [SerializeField]
        private UISprite    sprite_RankBG = null;
        [SerializeField]
        private UISprite    sprite_RankDeco = null;

        [SerializeField]
        private UISprite    sprite_PointBG = null;

        [SerializeField]
        private UILabel     label_RankNo = null;
        [SerializeField]
        private UILabel     label_PlayerName = null;

        /// <summary>
        /// Ranks up to this value count as top ranks for the decoration sprite.
        /// </summary>
        private int topRank { get { return 3; } }


        public void Apply(int rankNo)
        {
            SetRank(rankNo);
            SetBG(rankNo);
            SetRankBG(rankNo);
            SetPointBG(rankNo);
            SetPlayerNameColor(rankNo);
        }

        private void SetRank(int rankNo)
        {
            if (null != label_RankNo)
            {
                string str = string.Empty;

                switch (rankNo)
                {
                    // Rank 1 shows text looked up from the string table, and every other rank
                    // shows its numeral, so rank 12 shows "12".
                    case 1: str = Utility.GetString(940008);     break; // 1 => I
                    default: str = rankNo.ToString(); break;         // Default
                }

                UIUtil.SetLabel(label_RankNo, str);
                UIUtil.SetColor(label_RankNo, GetColorRankNo(rankNo));
            }
        }

        private void SetBG(int rankNo)
        {
            if (null != sprite_BG)
            {
                // The second call passes the float from GetAlpha_BG, after the colour from
                // GetRankBGColor.
                UIUtil.SetColor(sprite_BG, GetRankBGColor(rankNo));
                UIUtil.SetColor(sprite_BG, GetAlpha_BG(rankNo));
            }
        }

        private void SetRankBG(int rankNo)
        {
            // Unlike SetBG, this does not check the sprites for null first.
            UIUtil.SetColor(sprite_RankBG, GetRankBGColor(rankNo));
            // rankNo <= 3, so a rank of 0 or a negative rank also shows the decoration.
            UIUtil.SetActive(sprite_RankDeco, IsTopRank(rankNo));
        }

        private void SetPointBG(int rankNo)
        {
            UIUtil.SetColor(sprite_PointBG, GetRankBGColor(rankNo));
        }

        private void SetPlayerNameColor(int rankNo)
        {
            switch (rankNo)
            {
                case 1: case 2: case 3:
                    // Ranks 1 to 3 use Color_09, and all other ranks use Color_03.
                    UIUtil.SetColor(label_PlayerName, ContentsColorTBL.GetColor(ContentsColorTBL.Key.Color_09)); break;
                default:
                    UIUtil.SetColor(label_PlayerName, ContentsColorTBL.GetColor(ContentsColorTBL.Key.Color_03)); break;
            }
        }

        private bool IsTopRank(int rankNo)
        {
            return (rankNo <= topRank);
        }

        private UnityEngine.Color GetColorRankNo(int rankNo)
        {
            // Ranks 2 and 3 use Color_03, while rank 1 and every other rank use Color_09, so
            // colours alternate against the name colour above.
            switch (rankNo)
            {
                case 2: case 3:
                    return ContentsColorTBL.GetColor(ContentsColorTBL.Key.Color_03);
                default:
                    return ContentsColorTBL.GetColor(ContentsColorTBL.Key.Color_09);
            }
        }

        private UnityEngine.Color GetRankBGColor(int rankNo)
        {
            // Ranks 1, 2 and 3 map to Color_15, Color_16 and Color_17, and any other value to
            // Color_01.
            switch (rankNo)
            {
                case 1: return ContentsColorTBL.GetColor(ContentsColorTBL.Key.Color_15);
                case 2: return ContentsColorTBL.GetColor(ContentsColorTBL.Key.Color_16);
                case 3: return ContentsColorTBL.GetColor(ContentsColorTBL.Key.Color_17);
                default: return ContentsColorTBL.GetColor(ContentsColorTBL.Key.Color_01);
            }
        }

        private float GetAlpha_BG(int rankNo)
        {
            // Both branches return 0.7, so every rank gets the same alpha.
            switch (rankNo)
            {
                case 1: case 2: case 3:
                    return 0.7f;
                default:
                    return 0.7f;
            }
        }
    }
}
