/// <summary>
/// Slots of the uniform equipment scene UI (TeamUniformEquipmentSceneUI reserves one base each).
/// </summary>
public enum ObjectType
{
	UiUniformRosterA = 0,
	UiUniformRosterB,
	UiPurchaseInfo,
}
