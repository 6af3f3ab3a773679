using UnityEngine;

/// <summary>
/// One body part a player model wears in a match: the parts item, its slot and its object.
/// </summary>
public class EquipPartsData
{
	public int					nPartsUID;
	public PlayerEquipParts		eParts;
	public GameObject			goParts;
}
