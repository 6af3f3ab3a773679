using System.IO;
using UnityEngine;

/// <summary>
/// Match-wide figures and helpers: the distances that tell infield, outfield, big hits and
/// big homeruns apart (m), the batting timings, the status scale, the camera limit, the time
/// scale to restore after a pause, and the match log file.
/// </summary>
public class GameGlobal
{
	public static float timeScale = 1f;
	public static GameGlobal Inst { get { return Singleton<GameGlobal>.Inst; } }

	public Match.GameManager gameMgr	{ get { return Match.Instance.gameMgr; } }
	public PlayerManager playerMgr		{ get { return gameMgr != null ? gameMgr.playerMgr : null; } }

	public float inFieldDistance		{ get; private set; }
	public float outFieldDistance		{ get; private set; }
	public float bigHitDistance			{ get; private set; }
	public float bigHomerunDistance		{ get; private set; }
	/// <summary>Time the swing motion takes from start to contact (s).</summary>
	public float hitMotionTime			{ get; private set; }
	/// <summary>Time the bunt motion takes to meet the ball (s).</summary>
	public float buntTiming				{ get; private set; }
	/// <summary>The range player statuses are scaled in (outside a match too: the stat panels cap by it).</summary>
	public float minStatusLimit			{ get; private set; } = 0f;
	public float maxStatusLimit			{ get; private set; } = 100f;
	/// <summary>How far the camera may turn sideways (degrees).</summary>
	public float limitAngleX			{ get; private set; }

	/// <summary>Field of view range of the tracing camera (attack / defense view) and how fast it zooms.</summary>
	public float fovAttackMin			{ get; private set; }
	public float fovAttackMax			{ get; private set; }
	public float fovDefenseMin			{ get; private set; }
	public float fovDefenseMax			{ get; private set; }
	public float fovSpeedMin			{ get; private set; }
	public float fovSpeedMax			{ get; private set; }
	/// <summary>Height the tracing camera rises to over a batted ball (m).</summary>
	public float moveCameraY			{ get; private set; }

	string logPath;

	public void Initialize()
	{
		inFieldDistance = 38f;
		outFieldDistance = 60f;
		bigHitDistance = 90f;
		bigHomerunDistance = 130f;
		hitMotionTime = 0.15f;
		buntTiming = 0.1f;
		minStatusLimit = 0f;
		maxStatusLimit = 100f;
		limitAngleX = 45f;
		fovAttackMin = 25f; fovAttackMax = 50f;
		fovDefenseMin = 30f; fovDefenseMax = 60f;
		fovSpeedMin = 10f; fovSpeedMax = 20f;
		moveCameraY = 12f;
		timeScale = Time.timeScale > 0f ? Time.timeScale : 1f;
		logPath = Path.Combine(Application.persistentDataPath, "match.log");

		// The match finds its effects on the "EffectManager" object of the stadium; the match
		// scene gets one when the stadium did not bring it.
		if (GameObject.Find("EffectManager") == null)
			new GameObject("EffectManager").AddComponent<EffectManager>();
	}

	public void LogFile(string text)
	{
		if (string.IsNullOrEmpty(logPath))
			logPath = Path.Combine(Application.persistentDataPath, "match.log");
		File.AppendAllText(logPath, System.DateTime.Now.ToString("s") + " " + text + "\n");
	}
}
