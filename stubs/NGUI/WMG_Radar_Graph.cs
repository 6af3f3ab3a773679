// Plain stand-in for the Graph Maker chart widgets: WMG_Radar_Graph, a radar chart that makes its data
// series when it starts. Nothing is drawn; the series and settings are kept.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Radar_Graph : WMG_Axis_Graph
{
	public int numDataSeries = 2;
	public List<WMG_Series> dataSeries = new List<WMG_Series>();
	public float dataSeriesLineWidth = 1f;
	public Vector2 offset = Vector2.zero;
	public float degreeOffset = 0f;

	/// <summary>The graph whose generators make the radar points (the radar itself).</summary>
	public WMG_Axis_Graph theGraph { get { return this; } }

	void Start()
	{
		while (dataSeries.Count < numDataSeries)
		{
			WMG_Series s = addSeries();
			s.lineWidth = dataSeriesLineWidth;
			dataSeries.Add(s);
		}
	}

	void Update()
	{
		for (int i = 0; i < dataSeries.Count; ++i) if (dataSeries[i] != null) dataSeries[i].lineWidth = dataSeriesLineWidth;
	}
}
