/*
 * Instantiates a graph prefab under this object and fills one series with 14 grouped points.
 * Update waits until the graph's legend exists, then runs setup once: it adds the series, sets
 * group labels and a y range of 40 to 150, loads fixed values and hides the Background child. The
 * OnGUI button refills the series with random values.
 */
using UnityEngine;

public class GraphTest : MonoBehaviour
{

    [SerializeField]
    GameObject graphobj = null;   

    WMG_Axis_Graph graph;

    WMG_Series series;

    /// <summary>
    /// Set once setup has run, so Update adds a series and configures the graph only once.
    /// </summary>
    bool bLoad = false;

    void Start()
    {
        GameObject g = GameObject.Instantiate(graphobj);
        g.transform.SetParent(transform, false);

        graph = g.GetComponent<WMG_Axis_Graph>();
    }

    void OnGUI()
    {
        GUIStyle btnStyle = new GUIStyle(GUI.skin.button);
        btnStyle.fontSize = 20;
        if (GUI.Button(new Rect(10, 200, 250, 70), "Random 1", btnStyle))
        {
            UpdateSeries(true);
        }
    }

    void Update()
    {
        if (graph.legend != null && !bLoad)
        {
            bLoad = true;
            series = graph.addSeries();
            graph.useGroups = true; 
            graph.xLabelType = WMG_Axis_Graph.labelTypes.groups;
            graph.yAxisMaxValue = 150f;
            graph.yAxisMinValue = 40f;
            graph.groupsCentered = true;

            series.UseXDistBetweenToSpace = true;
            series.AutoUpdateXDistBetween = true;
            series.dataLabelsEnabled = true;
            series.lineScale = 0.5f;
            series.pointWidthHeight = 5f;
            series.dataLabelsFontSize = 0.5f;
            series.dataLabelsOffset = new Vector2(0.75f, 10f);

            UpdateSeries(false);

            GameObject objBg = GameObjectUtil.FindChildByName(graph.gameObject, "Background");
            objBg.SetActive(false);
        }
    }

    /// <summary>
    /// Points and group labels are cleared and refilled together, so both stay at 14 entries.
    /// Random values fall in 40..149, because the int overload of Random.Range excludes its upper
    /// bound. Otherwise x = 1..11 get 40 and x = 12..14 get 150, since i &gt; 10 holds only for i =
    /// 11, 12 and 13.
    /// </summary>
    void UpdateSeries( bool bRandom )
    {
        series.pointValues.Clear();
        graph.groups.Clear();
        for (int i = 0; i < 14; ++i)
        {
            int nValue = UnityEngine.Random.Range(40, 150);
            if (!bRandom)
            {
                if (i > 10)
                {
                    nValue = 150;
                }
                else
                {
                    nValue = 40;
                }
            }
            series.pointValues.Add(new Vector2((float)i + 1, (float)nValue));
            graph.groups.Add("선발");
        }
    }
}
