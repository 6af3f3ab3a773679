using UnityEngine;

/// <summary>
/// A player card drawn as a list line; which info group it shows is chosen by the list.
/// </summary>
public class ListTypePlayerCardUI : MonoBehaviour
{
	public enum CardInfoGroup
	{
		TypeA = 0,
		TypeB,
	}
}
