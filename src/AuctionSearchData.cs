/*
 * Holds one set of auction search conditions (kind, year, team, player name and a list of
 * positions), which can be reset in place or copied from another instance. Copy rebuilds the
 * position list element by element, so the two instances do not share a list afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

// 경매장 검색용 데이터
public class AuctionSearchData
{
    // 선수 종류
    public int                  nKind;

    // 해년도
    public int                  nYear;

    // 팀
    public int                  nTeam;

    // 선수명
    public string               szPlayerName;

    // 포지션 리스트
    public List<int>            nPosition;

    #region Initialize

    // 생성자
    public AuctionSearchData()
    {
        nKind = 0;
        nYear = 0;
        nTeam = 0;
        szPlayerName = string.Empty;
        

        nPosition = new List<int>();

    }
    
    // 리셋
    public void ClearData()
    {
        nKind = 0;
        nYear = 0;
        nTeam = 0;
        szPlayerName = string.Empty;

        nPosition.Clear();
    }

    // 카피 함수
    public void Copy(AuctionSearchData copy)
    {
        // 선수 종류
        nKind = copy.nKind;
        // 해
        nYear = copy.nYear;
        // 팀
        nTeam = copy.nTeam;
        
        // 이름
        szPlayerName = copy.szPlayerName;

        // 포지션 리스트
        if (nPosition == null)
            nPosition = new List<int>();

        // Clearing first means the result is a replacement: copying positions [1,3] over [2]
        // leaves [1,3], not [2,1,3].
        nPosition.Clear();

        for (int i = 0; i < copy.nPosition.Count; ++i)
            nPosition.Add(copy.nPosition[i]);
    }

    #endregion
}
