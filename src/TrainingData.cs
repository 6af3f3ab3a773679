using System.Collections.Generic;

// -------------------------------------------------------------------------------
// 강화 정보
// -------------------------------------------------------------------------------
public class TraningData
{
    /// <summary>
    /// Both training records are plain transfer objects; the class names are spelled as declared
    /// and must match every reference.
    /// </summary>
    public int slotNo;                                  // 슬롯 번호
    public int playerID;                                // 선수 ID
    public int enchatStep;                              // 선수 강화 스텝
    public int trainingStep;                            // 훈련 스텝
}

// -------------------------------------------------------------------------------
public class TraningItem
{
    public int itemID;                                  // 아이템 ID
    public int itemCount;                               // 아이템 개수
}

// -------------------------------------------------------------------------------
// 강화 정보(힐로그 단축정보)
// -------------------------------------------------------------------------------
public class TraningHourCurtailment
{
    public int slotNo;                                  // 슬롯 번호
    public int playerID;                                // 선수 ID
    public int enchatStep;                              // 선수 강화 스텝
    public int trainingStep;                            // 훈련 스텝
    /// <summary>
    /// The item costs tied to shortening the training time; null if never set.
    /// </summary>
    public List<TraningItem> hourCurtailment;
}
