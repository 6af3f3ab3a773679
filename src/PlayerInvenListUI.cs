using UnityEngine;

/// <summary>
/// List of inventory cards on the player select popup.
/// </summary>
public class PlayerInvenListUI : MonoBehaviour
{
}
