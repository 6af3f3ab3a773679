using UnityEngine;

/// <summary>A player id and the model object made for him in the stadium.</summary>
public class PlayerHash
{
	public int nPlayerID;
	public GameObject go;

	public PlayerHash(int nPlayerID, GameObject go)
	{
		this.nPlayerID = nPlayerID;
		this.go = go;
	}
}
