using UnityEngine;

/// <summary>A body shape: the bones by name with their local scale and position.</summary>
public class ScaleData
{
	public string[] szName = new string[0];
	public Vector3[] localScale = new Vector3[0];
	public Vector3[] localPos = new Vector3[0];
}
