// 스카우트 옵션 내용을 저장하는 데이터.
public class ManageScoutOptionData
{
    // 옵션 ID
    public int scoutOptionID;
    //옵션 유형
    public byte scoutOptionType;
    //옵션 설명 stringID
    public int scoutOptionStringID;
    //증가 계수
    public int scoutOptionValue;
    //스카우트 옵션 사용 체크키
    public byte scoutOptionUseCheck;
    //추가 비용-게임머니
    public int scoutOptionCostGameMoney;
    //추가 비용-캐쉬
    public int scoutOptionCostCash;
    //툴팁 stringID
    public int scoutOptionToolTipStringID;
}
