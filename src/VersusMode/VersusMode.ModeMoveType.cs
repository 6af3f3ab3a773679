namespace VersusMode
{
	/// <summary>
	/// Where the mode select buttons of the versus screens lead.
	/// </summary>
	public enum ModeMoveType
	{
		Action = 0,
		Simul,
		Friendly,
		HallofFame,
	}
}
