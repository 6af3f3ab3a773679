/// <summary>
/// Callback receiving the VersusHistoryBoxUI.eTabType of the new tab.
/// </summary>
public delegate void dgOnTabChange(VersusHistoryBoxUI.eTabType eMode);
