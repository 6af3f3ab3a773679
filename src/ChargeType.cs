/// <summary>
/// Lists payment kinds, numbered implicitly from Cash at 1 to MissionPackage at 4.
/// </summary>
public enum ChargeType : int
{
	Cash = 1,
	MontylyPass,
	DirectIAP,
	MissionPackage,
}
