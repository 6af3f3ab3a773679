using UnityEngine;
using Manage.App;
using GameData;

/// <summary>
/// Empty result view; behaviour comes from UIBase only.
/// </summary>
public class RouletteResultViewUI : UIBase
{}
