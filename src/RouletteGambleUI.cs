using UnityEngine;
using Manage.App;
using GameData;

/// <summary>
/// Derives from UIManager rather than UIBase and adds nothing of its own.
/// </summary>
public class RouletteGambleUI : UIManager
{
	
}
