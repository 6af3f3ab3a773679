// Plain stand-in for the Graph Maker chart widgets: WMG_Series, one data series of a graph. Nothing is
// drawn; the points and display settings it is given are kept.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Series : MonoBehaviour
{
	public List<Vector2> pointValues = new List<Vector2>();
	public bool UseXDistBetweenToSpace = false;
	public bool AutoUpdateXDistBetween = false;
	public bool dataLabelsEnabled = false;
	public float lineScale = 1f;
	public float pointWidthHeight = 5f;
	public float dataLabelsFontSize = 1f;
	public Vector2 dataLabelsOffset = Vector2.zero;
	public float lineWidth = 1f;
}
