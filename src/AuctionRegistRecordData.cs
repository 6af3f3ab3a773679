using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Manage;








/// <summary>
/// A row of the player's own auction registrations; btState and btIsSend together decide where it
/// sorts.
/// </summary>
public class AuctionRegistRecordData
{
    public long nTradeNo;
    public int nPlayerUID;
    
    public byte btEnchant;
    public long nCost;
    public int nExpireTime;

    public byte btState;        // 0 : 경매 중  , 1 : 낙찰됨,  2 : 유찰됨   3 : 판매됨
    public byte btIsSend;       // 0 : 결과 보낼 필요가 있음,   1:매매 결과 받기

    // 정렬용 Comparer
    public static int Compare(AuctionRegistRecordData left, AuctionRegistRecordData right)
    {
        // 낙찰된거 중 아직 확인 안한거
        if (left.btState == 1 && left.btIsSend == 0)
            return (right.btState == 1 && right.btIsSend == 0) ? 0 : 1;
        // Won but unsent rows sort after everything else; when both sides are such rows, they
        // compare as equal.
        if (right.btState == 1 && right.btIsSend == 0)
            return -1;
        
        // 유찰된거 중 아직 확인 안한거
        if (left.btState == 2 && left.btIsSend == 0)
            return (right.btState == 2 && right.btIsSend == 0) ? 0 : 1;
        // Failed and unsent rows come next, checked only after the won-and-unsent case.
        if (right.btState == 2 && right.btIsSend == 0)
            return -1;

        // 이미 정보를 받은 경매 완료된 경매
        if (left.btState == 3)
            return (right.btState == 3) ? 0 : 1;
        // Sold rows (state 3) come before those groups; any remaining rows are ordered by plain
        // state value.
        if (right.btState == 3)
            return -1;

        if (left.btState < right.btState)
            return -1;
        if (left.btState > right.btState)
            return 1;

        return 0;
    }
}
