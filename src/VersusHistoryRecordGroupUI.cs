using UnityEngine;

/// <summary>
/// Base of the record groups of the versus history and the club occupy screens.
/// </summary>
public class VersusHistoryRecordGroupUI : UIBase
{
}
