using UnityEngine;

/// <summary>
/// Season auto play: a quick match is played as one of the auto play run the user chose. It
/// lives on the app object; isTest stays off outside the test build.
/// </summary>
public class SeasonAutoTool : MonoBehaviour
{
	public static SeasonAutoTool inst { get; private set; }
	public static bool isTest { get { return false; } }

	public static void Active(GameObject go)
	{
		if (inst == null && go != null) inst = go.AddComponent<SeasonAutoTool>();
	}

	/// <summary>
	/// One more game of the auto play run; false once the count the user chose is used up.
	/// </summary>
	public static bool AutoPlaying(int remainCount)
	{
		Season.AutoPlayer player = Singleton<Season.AutoPlayer>.Inst;
		if (remainCount <= 0) { player.Break(); return false; }
		if (!player.isPlaying) player.Play(remainCount);
		return true;
	}
}
