using UnityEngine;

/// <summary>
/// Options popup of the player trade (the prefab AppBase loads for it).
/// </summary>
public class PlayerTradePopupUI : UIBase
{
}
