/*
 * Play situation codes from HIT 0 to WALKOFF_RUN 20, with Max at 21 as their count.
 */
namespace Match
{
	public enum GameSituationType
	{
		HIT,
		HIT_2B,
		HIT_3B,
		HR,
		BB,
		HBP,
		SF,
		SAC,
		E,
		SB,
		CS,
		OOB,
		PKO,
		SO,
		GO,
		AO,
		GDP,
		TP,
		CHANGE_IN,
		CHANGE_OUT,
		WALKOFF_RUN,
		Max
	}
}
