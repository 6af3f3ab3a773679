using UnityEngine;

/// <summary>
/// File : ClubBuffUI.cs
/// Desc : 구단 버프 UI
/// </summary>

//*-----------------------------------------------------------------------------
namespace Unit
{
	/// <summary>
	/// This class adds no members to UIBase.
	/// </summary>
	public class ClubBuffUI : UIBase
	{
	}
}
