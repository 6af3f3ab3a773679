using UnityEngine;

/// <summary>The day, sunset and night colors of one material on one stadium object.</summary>
[System.Serializable]
public class BlendColor
{
	public string szGo = "";
	public string szMtrl = "";
	public Color32 day;
	public Color32 sunset;
	public Color32 night;
}
