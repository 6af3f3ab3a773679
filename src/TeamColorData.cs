using UnityEngine;

/// <summary>A team color (uniform, numbers, name plates).</summary>
public class TeamColorData
{
	public Color color = Color.white;
}
