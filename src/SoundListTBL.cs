/// <summary>
/// The sounds of the game (SoundList layout: id, group, play type, path, volume, loop).
/// </summary>
public class SoundListTBL : Singleton<SoundListTBL>, ITable
{
	private SoundList lstSound = new SoundList("SoundListTBL");

	public override string ToString()
	{
		return lstSound.ToString();
	}

	public bool Initialize()
	{
		return lstSound.Load("TBL", "SoundListTBL", false);
	}

	public void Destroy()
	{
		lstSound.Clear();
	}

	/// <summary>
	/// Null when the table has no sound for the pair (AppSound then uses its local list).
	/// </summary>
	public static SoundData GetSound(SoundGroupType groupType, int playType)
	{
		return Inst.lstSound.GetSound(groupType, playType);
	}
}
