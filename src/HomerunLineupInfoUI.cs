using UnityEngine;

/// <summary>
/// Widget of the mode screens.
/// </summary>
public class HomerunLineupInfoUI : UIBase
{
}
