using System.Collections.Generic;

// -------------------------------------------------------------------------------
// 선수 트레이드(제안) 정보
public class TradeSuggestData
{
    /// <summary>
    /// Wire data from the trade offer; the meaning of each field is given only by its comment.
    /// </summary>
    public int nPlayerUID;              // 선수 UID
    public long playerPrice;            // 선수 시세
    public byte btOfferIndex;           // 로우 인덱스
    public byte btOfferType;            // 로우 타입
    public long nObtainMoney;           // 획득 머니
}

// -------------------------------------------------------------------------------
// 선수 트레이드 정보
// -------------------------------------------------------------------------------
public class TradeInfo
{
    /// <summary>
    /// Plain data holders without validation; listMatData can be null when it was never assigned.
    /// </summary>
    public bool IsUpOffer;                          // 제안 최고가 여부
    public bool IsUpOverall;                        // 종합 최고가 여부

    public int league;                              // 리그 번호
    public int division;                            // 디비전 번호
    public List<TradeMatData> listMatData;          // 재료 선수 목록
}


// -------------------------------------------------------------------------------
// 트레이드 재료 선수 정보
// -------------------------------------------------------------------------------
public class TradeMatData
{
    /// <summary>
    /// The comment calls enchantValue a level, and TrainingSlotData keeps it as the enchant step.
    /// </summary>
    public int playerID;                            // 재료 선수 ID
    public int enchantValue;                        // 재료 선수 레벨
}
