/// <summary>
/// A daily mission of the user: its table row (m_data) and the user's progress on it.
/// </summary>
public class MissionDailyData
{
	public enum MissionDailyState
	{
		Doing,		// counting up
		Success,	// reached, reward not taken
		Complete,	// reward taken
	}

	public MissionDailyTBLData	m_data;
	public MissionDailyState	eState;
	public int					nCurCount;
	public int					nMaxCount;
	public bool					bIsEvent;

	public MissionDailyData()
	{
	}

	public MissionDailyData(MissionDailyTBLData data)
	{
		m_data = data;
		nMaxCount = (data != null) ? data.nMission_Condition : 0;
	}
}
