/*
 * Keeps every player option as a float in one array indexed by SettingType, seeded from Defaults
 * when the class loads. LoadSetting overwrites each slot from PlayerPrefs under "GameSetting."
 * plus the enum member name, falling back to the default, then applies the frame rate.
 * UpdateSetting writes the array and PlayerPrefs and saves at once; the typed properties read the
 * array, treating any nonzero value as true and truncating to int.
 */
using UnityEngine;

/// <summary>
/// The player's options, one value per SettingType, kept in PlayerPrefs. LoadSetting reads them
/// (missing ones take their defaults); UpdateSetting changes and saves one.
/// </summary>
public static class GameSetting
{
	public enum LANGUAGE { KOR = 0, ENG, SPA, JPN, CHI, ALL }
	public enum GrapicQuality { Low = 0, Middle, High }
	public enum VOLUME { BGM = 0, EFFECT, COMMENTARY, CHEERSONG }

	/// <summary>
	/// Filled during type initialization, so the getters return defaults even before LoadSetting
	/// runs.
	/// </summary>
	static float[] values = Defaults();

	static float[] Defaults()
	{
		// Slots not set below stay 0, which reads as off for flags and as the first member for
		// enums, e.g. GrapicQuility gives Low.
		var v = new float[(int)SettingType.SettingType_Max];
		v[(int)SettingType.SimulGameSpeed] = 1f;
		v[(int)SettingType.PlayOptionAutoTracking] = 1f;
		v[(int)SettingType.PlayOptionCatcherLead] = 1f;
		v[(int)SettingType.PlayOptionPitchTrail] = 1f;
		v[(int)SettingType.PlayOptionBattingTrail] = 1f;
		v[(int)SettingType.Vivrate] = 1f;
		v[(int)SettingType.Volume_BGM] = 0.5f;
		v[(int)SettingType.Volume_EFFECT] = 0.5f;
		v[(int)SettingType.Volume_COMMENTARY] = 0.5f;
		v[(int)SettingType.Volume_CHEERSONG] = 0.5f;
		v[(int)SettingType.Language] = (float)LANGUAGE.CHI;
		v[(int)SettingType.NameLanguage] = (float)LANGUAGE.CHI;
		v[(int)SettingType.PushAll] = 1f;
		// 65535 fits exactly in a float, so IsPushGame reads back the same integer.
		v[(int)SettingType.PushGame] = 0xFFFF;
		v[(int)SettingType.PushNotify] = 1f;
		v[(int)SettingType.FrameRate] = 30f;
		return v;
	}

	/// <summary>
	/// The key uses the member name, so renaming a SettingType member loses its saved value and the
	/// default returns.
	/// </summary>
	static string Key(SettingType type) { return "GameSetting." + type.ToString(); }

	public static void LoadSetting()
	{
		float[] def = Defaults();
		for (int i = 0; i < values.Length; ++i)
			values[i] = PlayerPrefs.GetFloat(Key((SettingType)i), def[i]);

		Application.targetFrameRate = framerate;
	}

	public static void UpdateSetting(SettingType type, float value)
	{
		values[(int)type] = value;
		PlayerPrefs.SetFloat(Key(type), value);
		PlayerPrefs.Save();

		// Only the frame rate takes effect here; other settings act where they are read.
		if (type == SettingType.FrameRate)
			Application.targetFrameRate = framerate;
	}

	public static void UpdateSetting(SettingType type, int value) { UpdateSetting(type, (float)value); }
	/// <summary>
	/// Stored as 1 or 0, matching Flag, which counts any nonzero value as true.
	/// </summary>
	public static void UpdateSetting(SettingType type, bool value) { UpdateSetting(type, value ? 1f : 0f); }

	static bool Flag(SettingType type) { return values[(int)type] != 0f; }
	/// <summary>
	/// Truncates toward zero: a stored 1.9 reads as 1.
	/// </summary>
	static int Int(SettingType type) { return (int)values[(int)type]; }

	public static LANGUAGE Language
	{
		get { return (LANGUAGE)Int(SettingType.Language); }
		// Unlike Name_Language, this setter changes only the array; nothing reaches PlayerPrefs,
		// so the next LoadSetting brings back the saved language.
		set { values[(int)SettingType.Language] = (float)value; }
	}

	public static LANGUAGE Name_Language
	{
		get { return (LANGUAGE)Int(SettingType.NameLanguage); }
		set { UpdateSetting(SettingType.NameLanguage, (int)value); }
	}

	public static GrapicQuality gQuality { get { return (GrapicQuality)Int(SettingType.GrapicQuility); } }
	public static int framerate { get { return Int(SettingType.FrameRate); } }
	public static int simulGameSpeed { get { return Int(SettingType.SimulGameSpeed); } }
	public static int failTutorialCount { get { return Int(SettingType.FailTutorialCount); } }

	public static float fVolume_BGM { get { return values[(int)SettingType.Volume_BGM]; } }
	public static float fVolume_EFFECT { get { return values[(int)SettingType.Volume_EFFECT]; } }
	public static float fVolume_COMMENTARY { get { return values[(int)SettingType.Volume_COMMENTARY]; } }
	public static float fVolume_CHEERSONG { get { return values[(int)SettingType.Volume_CHEERSONG]; } }

	public static bool IsPlayOptionAutoTracking { get { return Flag(SettingType.PlayOptionAutoTracking); } }
	public static bool IsPlayOptionCatcherLead { get { return Flag(SettingType.PlayOptionCatcherLead); } }
	public static bool IsPlayOptionAutoRelease { get { return Flag(SettingType.PlayOptionAutoRelease); } }
	public static bool IsPlayOptionAutoThrow { get { return Flag(SettingType.PlayOptionAutoThrow); } }
	public static bool IsPlayOptionAutoRunning { get { return Flag(SettingType.PlayOptionAutoRunning); } }
	public static bool IsPlayOptionAutoStaffSkill { get { return Flag(SettingType.PlayOptionAutoStaffSkill); } }
	public static bool IsPlayOptionPitchTrail { get { return Flag(SettingType.PlayOptionPitchTrail); } }
	public static bool IsPlayOptionBattingTrail { get { return Flag(SettingType.PlayOptionBattingTrail); } }
	public static bool IsRealTimeShadowDrawing { get { return Flag(SettingType.RealTimeShadowDrawing); } }
	public static bool IsVibrate { get { return Flag(SettingType.Vivrate); } }

	public static bool IsPushAll { get { return Flag(SettingType.PushAll); } }
	/// <summary>
	/// Returns the stored value as an int rather than as a flag.
	/// </summary>
	public static int IsPushGame { get { return Int(SettingType.PushGame); } }
	public static bool IsPushNotify { get { return Flag(SettingType.PushNotify); } }
	public static bool IsPushNight { get { return Flag(SettingType.PushNight); } }

	public static void PlayVibrate()
	{
		// Vibrates only while the Vivrate slot is nonzero.
		if (IsVibrate)
			Handheld.Vibrate();
	}
}
