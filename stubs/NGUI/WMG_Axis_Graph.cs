// Plain stand-in for the Graph Maker chart widgets: WMG_Axis_Graph, a graph with axes holding its series
// (new ones are made as child objects by addSeries), groups and axis settings. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Axis_Graph : MonoBehaviour
{
	public enum labelTypes { ticks, ticks_center, groups, manual }

	public GameObject legend;
	public List<WMG_Series> lineSeries = new List<WMG_Series>();
	public List<string> groups = new List<string>();
	public bool useGroups = false;
	public bool groupsCentered = false;
	public labelTypes xLabelType = labelTypes.ticks;
	public labelTypes yLabelType = labelTypes.ticks;
	public float yAxisMaxValue = 100f;
	public float yAxisMinValue = 0f;
	public float xAxisMaxValue = 100f;
	public float xAxisMinValue = 0f;

	public WMG_Series addSeries()
	{
		GameObject go = new GameObject("Series" + (lineSeries.Count + 1));
		go.transform.parent = transform;
		WMG_Series series = go.AddComponent<WMG_Series>();
		lineSeries.Add(series);
		return series;
	}

	public void deleteSeries()
	{
		if (lineSeries.Count == 0) return;
		WMG_Series last = lineSeries[lineSeries.Count - 1];
		lineSeries.RemoveAt(lineSeries.Count - 1);
		if (last != null) Object.Destroy(last.gameObject);
	}

	/// <summary>The points of a radar outline: one value per spoke, spokes evenly spread from the top, turned by degreeOffset, around (x, y).</summary>
	public List<Vector2> GenRadar(List<float> data, float x, float y, float degreeOffset)
	{
		List<Vector2> results = new List<Vector2>();
		int n = data.Count;
		for (int i = 0; i < n; ++i)
		{
			float angle = (90f + degreeOffset + i * 360f / n) * Mathf.Deg2Rad;
			results.Add(new Vector2(x + data[i] * Mathf.Cos(angle), y + data[i] * Mathf.Sin(angle)));
		}
		return results;
	}
}
