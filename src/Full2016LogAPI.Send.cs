using UnityEngine;

/// <summary>
/// The members the other Full2016LogAPI parts use and none declares: the player code that every
/// record carries (LogSystem sets it before each send) and the send itself, which hands the JSON
/// record to the publisher SDK's log.
/// </summary>
public partial class Full2016LogAPI : MonoBehaviour
{
	public static string _pcSeq = "";

	static void draveLioendGameLog(string jsonLog)
	{
		DraveLio.Log.Debug("GameLog " + jsonLog);
	}
}
