using UnityEngine;

//====================================================================================================
// Summary   : 팀 생성 시 지급되는 기본 스탭 정보 TBL
//====================================================================================================
public class TeamCreateDefaultStaffData
{
    public int teamNo;
    public int staffID;
    public int position;
    public int grade;
    public int enchantDeck;
    public int skill_01;
    public int skill_02;

    /// <summary>
    /// Holds 14 stat slots per staff entry.
    /// </summary>
    public int[] addStat = new int[14];   // 직종별 수치 정보
}
