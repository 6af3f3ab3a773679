using System.IO;

/// <summary>
/// Build options set once at start by AppConfig.Setting (and the inning cap by the modes that
/// change it); the rest of the game reads them.
/// </summary>
public static class Config
{
	public enum ProjectType
	{
		None = 0,
		CYVERA,
		SYVIZO,
		NPB,
		CPBL,
	}

	public static ProjectType project { get; private set; }
	public static bool isCYVERA { get { return project == ProjectType.CYVERA; } }
	public static bool isSYVIZO { get { return project == ProjectType.SYVIZO; } }
	public static bool isCPBL { get { return project == ProjectType.CPBL; } }

	public static bool isSecurity { get; private set; }
	public static bool isPatchMode { get; private set; }
	public static bool isWithoutDH { get; private set; }
	public static int gameMaxInning { get; private set; }

	/// <summary>
	/// The writable data folder of this platform: the given root plus the platform folder.
	/// </summary>
	public static string dataPath { get; private set; }

	/// <summary>
	/// Where patched asset bundles are kept, under dataPath.
	/// </summary>
	public static string assetBundleDir { get { return Path.Combine(dataPath ?? string.Empty, "assetBundle"); } }

	/// <summary>
	/// The folder (bundle in patch mode) the tables are read from.
	/// </summary>
	public static string currAssetPath { get { return "TBL"; } }

	/// <summary>
	/// The asset name of a table: the name of its row type.
	/// </summary>
	public static string AssetFilename(string name)
	{
		return name;
	}

	public static void OnProjectType(ProjectType type) { project = type; }
	public static void OnSecurity(bool value) { isSecurity = value; }
	public static void OnPatchMode(bool value) { isPatchMode = value; }
	public static void OnWithoutDH(bool value) { isWithoutDH = value; }
	public static void OnGameMaxInning(int inning) { gameMaxInning = inning; }

	public static void OnDataPath(string path)
	{
		dataPath = Path.Combine(path ?? string.Empty, platformDir);
	}

	static string platformDir
	{
		get
		{
			switch (UnityEngine.Application.platform)
			{
			case UnityEngine.RuntimePlatform.Android:		return "Android";
			case UnityEngine.RuntimePlatform.IPhonePlayer:	return "iOS";
			default:										return "Standalone";
			}
		}
	}
}
