/*
 * Loads synergy definitions into a list sorted by order number: skill, year, order number, enchant
 * bounds and up to eight player IDs. It also collects the distinct positive years, newest first.
 * IsSatisfy tests one player against a synergy's enchant bounds and player list. The static
 * comparers sort for display: usable synergies first, then higher player count, then lower order
 * number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Synergy
{
    /// <summary>
    /// Pairs a player ID with a lineup flag that starts false; nothing shown here sets the flag to
    /// true.
    /// </summary>
    public class PlayerInfo
    {
        public PlayerInfo(int _playerID)
        {
            playerID = _playerID;
            isLineup = false;
        }
        public int playerID { get; set; }
        public bool isLineup { get; set; }
    }
}
public class SynergyData
{
    public int uID;
    public int skillUID;
    public int year;
    public int orderNo;
    public int enchant_min;
    public int enchant_max;
    public List<Synergy.PlayerInfo> lstPlayers;     // 0이면 no condition
    /// <summary>
    /// LoadData leaves these at false and 0; within this file only the comparison helpers read
    /// them.
    /// </summary>
    public bool usableSynergy;              // 목록갱신시 사용
    public int playerCount;                 // 목록갱신시 사용
   

    public SynergyData()
    {
        lstPlayers = new List<Synergy.PlayerInfo>();   
    }

    public int lstCount
    {
        get { return (lstPlayers != null) ? lstPlayers.Count : 0; }
    }

    /// <summary>
    /// Any bound of 0 or less is ignored, so enchant_min 0 with enchant_max 5 accepts enchants up
    /// to 5. The player must also be found by ID in lstPlayers, so an empty list fails every
    /// player.
    /// </summary>
    public bool IsSatisfy(PlayerBase pBase)
    {
        /* 레벨 조건이 0이면 무시한다*/
        if (0 < enchant_min && pBase.playerEnchant < enchant_min)
            return false;

        if (0 < enchant_max && pBase.playerEnchant > enchant_max)
            return false;

        bool exist = false;
        foreach (Synergy.PlayerInfo _PInfo in lstPlayers)
        {
            /* pPlayer 가 현재 Synergy에 있다면 */
            if (pBase.playerID == _PInfo.playerID)
            {
                exist = true; 
                break;
            }
        }

        //배열정 조건 체크
        if(!exist)
            return false;

        return true;
    }

    static public int CompareOrderNo(SynergyData left, SynergyData right)
    {
        if (left.orderNo > right.orderNo )
            return 1;
        else if (left.orderNo < right.orderNo)
            return -1;
        return 0;
    }
    /// <summary>
    /// A usable synergy against an unusable one gives -1, so usable synergies sort first.
    /// </summary>
    static public int CompareUsebleSynergy(SynergyData left, SynergyData right)
    {
        if (left.usableSynergy == right.usableSynergy)
            return 0;
        return left.usableSynergy ? -1 : 1;
    }

    static public int CompareInCompleteCount(SynergyData left, SynergyData right)
    {
        if (left.playerCount > right.playerCount)
            return -1;
        else if (left.playerCount < right.playerCount)
            return 1;
        return 0;
    }
    /// <summary> 정렬순서: usableSynergy -> playerCount -> orderNo </summary>
    static public int CompareOrderNoEx(SynergyData left, SynergyData right)
    {
        // Each later comparison runs only on a tie. For two usable synergies with counts 3 and 2,
        // the count decides the order and orderNo is never compared.
        int result = CompareUsebleSynergy(left, right);
        if (result == 0)
            result = CompareInCompleteCount(left, right);
        if (result == 0)
            result = CompareOrderNo(left, right);

        return result;
    }
}
public class PlayerSynergyTBL : Singleton<PlayerSynergyTBL>, ITable
{
    private List<SynergyData> lstData = null;
    public List<int> yearList { get; private set; }

    #region 생성자 / 소멸자

    public PlayerSynergyTBL()
    {
        lstData = new List<SynergyData>();   
        yearList = new List<int>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.GetType().ToString(), lstData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerSynergyTBL");
    }

    public void Destroy()
    {
        // Only lstData is cleared; yearList keeps its years.
        lstData.Clear();
    }
    #endregion //public MemberFunctions (Initialize / Destroy)

    #region private MemberFunctions (LoadData)

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (tableReader.Open(path, file) == false)
            return false;

        string[] szLines;
        while (tableReader.ReadLine(out szLines) == true)
        {
            SynergyData info = new SynergyData();

            int nColumn = 0;

            info.uID        = int.Parse(szLines[nColumn++]);
            info.skillUID   = int.Parse(szLines[nColumn++]);
            info.year       = int.Parse(szLines[nColumn++]);
            info.orderNo    = int.Parse(szLines[nColumn++]);
            info.enchant_min    = int.Parse(szLines[nColumn++]);
            info.enchant_max    = int.Parse(szLines[nColumn++]);

            // The eight player columns follow the enchant bounds. Zero or negative cells are
            // skipped, so a row that lists three players gets a three-entry list.
            for(int i=0; i<8; i++)
            {
                int playerUID = int.Parse(szLines[nColumn++]);
                if (0 < playerUID)
                    info.lstPlayers.Add( new Synergy.PlayerInfo(playerUID) );
            }

            AddYearList(info.year);
            lstData.Add(info);
        }

        //orderNo순으로 정렬
        lstData.Sort(SynergyData.CompareOrderNo);
        // List.Sort is not stable, so synergies with equal orderNo may end up in any relative
        // order. The years sort descending through CompareByYear, so 3, 5, 4 become 5, 4, 3.
        yearList.Sort(CompareByYear);

        tableReader.Close();

        return true;
    }
    /// <summary>
    /// Zero and negative years are left out, and each year is kept once.
    /// </summary>
    private void AddYearList(int year)
    {
        if (0 < year && !yearList.Contains(year))
            yearList.Add(year);
    }
    private int CompareByYear(int left, int right)
    {
        if (left > right)
            return -1;
        else if (left < right)
            return 1;
        return 0;
    }
    #endregion //private MemberFunctions (LoadData)

    #region public MemberFunctions

    /// <summary>
    /// Returns the table's own sorted list. Sorting it with CompareOrderNoEx or editing it changes
    /// what every later caller sees.
    /// </summary>
    public static List<SynergyData> GetDataList()
    {
        return Singleton<PlayerSynergyTBL>.Inst.lstData;
    }

    /// <summary>
    /// Linear search returning the first synergy with the ID; a miss logs an error and returns
    /// null.
    /// </summary>
    public static SynergyData GetData(int uID)
    {
        foreach (SynergyData _synergy in Singleton<PlayerSynergyTBL>.Inst.lstData)
        {
            if (_synergy.uID == uID)
            {
                return _synergy;
            }
        }

        Debug.LogErrorFormat("[TBL] {0} : Synergy({1}) is not exists!", Singleton<PlayerSynergyTBL>.Inst.ToString(), uID);
        return null;
    }

    #endregion //public MemberFunctions
}
