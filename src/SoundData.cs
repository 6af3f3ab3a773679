/// <summary>
/// One row of a sound table: the clip path under Sound/ for a group and play type, its volume in
/// percent and whether it loops.
/// </summary>
public class SoundData
{
	public int soundID;
	public SoundGroupType groupType;
	public int playType;
	public string filepath;
	public int adjustVolume;
	public bool loop;

	public int soundKey { get { return SoundKey(groupType, playType); } }

	public static int SoundKey(SoundGroupType groupType, int playType)
	{
		return (int)groupType * 100000 + playType;
	}
}
