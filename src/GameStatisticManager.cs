/*
 * Defines a per-player statistic record keyed by a unique ID, and a manager that keeps three lists
 * of such records for total, season and match scope. The constructor creates all three lists
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;



public class StatisticPlayer
{
    public int uniqueID;
    public float[] statistic;   

    public StatisticPlayer(int _uniqueID)
    {
        uniqueID = _uniqueID;
        // The array starts with zero length, so readers must check Length before indexing into it.
        statistic = new float[0];
    }
}


public class GameStatisticManager : MonoBehaviour
{
    private List<StatisticPlayer> Statistic_total;
    private List<StatisticPlayer> Statistic_season; // 시즌 전적
    private List<StatisticPlayer> Statistic_match;  // 경기 전적

    public GameStatisticManager()
    {
        Statistic_total = new List<StatisticPlayer>();
        Statistic_season = new List<StatisticPlayer>();
        Statistic_match = new List<StatisticPlayer>();
    }


    public void Export()
    {


    }

    public void Import()
    {

    }

    public void Initialize()
    {

    }

    public void AddStatistic(int uniqueID, statisticType type, float value)
    {
    }
}
