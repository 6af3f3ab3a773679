namespace Versus
{
	/// <summary>
	/// Versus modes in the order of VersusManager's info slots; tables store them one-based.
	/// Team stands for the ranked team modes, which end at Simulation.
	/// </summary>
	public enum eModeType
	{
		Action = 0,
		Simulation = 1,
		Friendly = 2,
		Survival = 3,
		Max = 4,

		Team = Simulation,
	}
}
