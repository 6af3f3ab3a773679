/*
 * Shared unit enums: sizes, lengths, icon sizes, a two-language set, card kinds, position kinds,
 * team symbol and emblem variants, player stats, player record fields split into batter and
 * pitcher ranges, and stat source layers.
 */
using UnityEngine;

namespace UnitEnum
{
    public enum Size
    {
        Small,
        Medium,
        Large
    }

    public enum Length
    {
        Full,
        Short,
    }

    public enum IconSize
    {
        None,
        IconSize_64,
        IconSize_128
    }

    /// <summary>
    /// English is 0 and Korean is 1 here, while DraveLio.Language has None at 0, Korean at 1 and
    /// English at 3. Map them by name.
    /// </summary>
    public enum Language
    {
        English,
        Korean,
        /// <summary>
        /// Max is 2, the number of languages.
        /// </summary>
        Max
    }

    public enum CardKind
    {
        FrontCard = 0,
        BackCard = 1,
        SmallCard = 2
    }
}

namespace UnitEnum
{
    // 컨텐츠상 이미 PositionType.Name의 명칭으로 사용하고 있기 때문에 추가 네이밍 작업에서 제외함.
    public enum PositionType
    {
        LineupPos,
        MainPos,
    }
}

namespace UnitEnum
{
    public enum TeamSymbol
    {
        Symbol_32,
        Symbol_64,
        SIMPLE_SYVIZO, SIMPLE_OSEN,
    };

    public enum TeamEmblem
    {
        Emblem_Base, 
        Emblem_Primart, 
        Emblem_Primart_main,
    };
}

namespace UnitEnum
{
    public enum PlayerStat
    {
		None = 0,
		P_Power,
		P_Control,
		P_Movement,
		P_Speed,
		P_Stamina,
		P_Spirits,
		P_Recovery,
		B_RContact,
		B_LContact,
		B_Power,
		B_Eye,
		B_Speed,
		B_Defense,
		B_Throw,
		B_Contact,
		/// <summary>
		/// B_Range is 16 and B_Control 17, so Max is 18.
		/// </summary>
		B_Range, B_Control,
		Max
    }

    public enum PlayerRecord
    {
        None = 0,

        /// <summary>
        /// Batter records lie strictly between B_MinRange (100) and B_MaxRange (121), that is 101
        /// to 120, so a check must exclude both bounds.
        /// </summary>
        B_MinRange = 100,
        B_Game,
        B_Bat,
        B_SacrificeHit,
        B_Hit1,
        B_Hit2,
        B_Hit3,
        B_Homerun,
        B_RBI,
        B_Runs,
        B_StrikeOut,
        B_Balls,
        B_BallD, 
        B_StealTry,
        B_StealSuccess,
        B_AB,
        B_HIT,    
        B_AVG,
        B_OBP,
        B_SLG,
        B_OPS,
        B_MaxRange,
        
        /// <summary>
        /// Pitcher records run 201 to 222 between P_MinRange (200) and P_MaxRange (223); Max
        /// follows as 224 and is not a count.
        /// </summary>
        P_MinRange = 200,
        P_Game,
        P_Outs,
        P_Win,
        P_Lose,
        P_Save,
        P_OpponentBat,
        P_SacrificeHit,
        P_PHit,
        P_PHomerun,
        P_PRuns,
        P_PStrikeOut,
        P_Balls,
        P_BallD,
        P_QS,
        P_CG,
        P_SHO,
        P_Inning,
        P_BSD,
        P_ERA,
        P_OBA,
        P_WHIP,
        P_Hold,                     
        P_MaxRange,
        Max,
    }

    public enum PlayerStatType
    {
        Base = 0,	
		Enchant,       
		Training,
		Equip,
		Deck,
		Skill,        
        Buff,
        Dynamic,
    }
}
