using UnityEngine;
using Manage.App;

/// <summary>
/// Empty result view; behaviour comes from UIBase only.
/// </summary>
public class RouletteResultViewUI : UIBase
{}
