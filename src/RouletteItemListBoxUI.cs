using UnityEngine;
using Manage.App;
using GameData;

/// <summary>
/// Empty list box; behaviour comes from UIBase only.
/// </summary>
public class RouletteItemListBoxUI : UIBase 
{
}
