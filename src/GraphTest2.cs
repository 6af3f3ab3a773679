/*
 * Instantiates a radar graph prefab under this object and fills its first two series once they
 * exist. By default series 0 gets seven values of 150 and series 1 gets seven values of 40; the
 * OnGUI button replaces both with random values.
 */
using UnityEngine;
using System.Collections.Generic;

public class GraphTest2 : MonoBehaviour
{
    [SerializeField]
    GameObject graphobj = null;

    WMG_Radar_Graph rader;

    bool bLoad = false;

    void Start()
    {
        GameObject g = GameObject.Instantiate(graphobj);
        g.transform.SetParent(transform, false);
        rader = g.GetComponent<WMG_Radar_Graph>();
    }

    void Update()
    {
        // UpdateSeries indexes dataSeries[0] and [1], so setup waits until more than one series
        // exists; bLoad stops it from repeating.
        if (rader.dataSeries.Count > 1 && !bLoad)
        {
            rader.dataSeriesLineWidth = 0.5f;
            bLoad = true;
            UpdateSeries(false);
        }
    }

    void OnGUI()
    {
        GUIStyle btnStyle = new GUIStyle(GUI.skin.button);
        btnStyle.fontSize = 20;
        if (GUI.Button(new Rect(10, 100, 250, 70), "Random 2", btnStyle))
        {
            UpdateSeries(true);
        }
    }

    void UpdateSeries(bool bRandom)
    {
        WMG_Series series = rader.dataSeries[0];
        series.pointValues.Clear();

        List<float> stats = new List<float>();
        // Random.Range(40, 150) on ints gives values from 40 to 149. GenRadar turns the seven
        // values into the series points, using the graph's offset and degree offset.
        for (int i = 0; i < 7; ++i)
        {
            int nValue = 150;
            if (bRandom)
            {
                nValue = UnityEngine.Random.Range(40, 150);
            }
            stats.Add(nValue);
        }

        // Generate the list of points for the series
        series.pointValues = rader.theGraph.GenRadar(stats, rader.offset.x, rader.offset.y, rader.degreeOffset);

        // Generate the min series (it just draws a second set of points on the same graph)
        series = rader.dataSeries[1]; 
        series.pointValues.Clear(); 
        stats.Clear();
        for (int i = 0; i < 7; ++i)
        {
            int nValue = 40;
            if (bRandom)
            {
                nValue = UnityEngine.Random.Range(40, 150);
            }
            stats.Add(nValue);
        }

        series.pointValues = rader.theGraph.GenRadar(stats, rader.offset.x, rader.offset.y, rader.degreeOffset);
    }
}
