/*
 * Lists the game's settings keys, numbered implicitly from VersusActionInning = 0.
 */
using UnityEngine;

public enum SettingType
{
	VersusActionInning = 0,
	VersusActionRoster,
	VersusSimulInning, 
	VersusSimulRoster,
	VersusFriendlyInning,
	VersusFriendlyRoster,

	SimulGameSpeed,
	
	PlayOptionAutoTracking,
	PlayOptionCatcherLead,
	PlayOptionAutoRelease, 
	PlayOptionAutoThrow,
	PlayOptionAutoRunning,
	PlayOptionAutoDefShift,
	PlayOptionAutoStaffSkill,
	PlayOptionPitchTrail,
	PlayOptionBattingTrail,

	RealTimeShadowDrawing,
	Vivrate,

	Volume_BGM,
	Volume_EFFECT,
	Volume_COMMENTARY,
	Volume_CHEERSONG, 

	GrapicQuility,
	FirstStart,
	EmoticonOnOff,
	Language,

	PushAll,
	PushGame,
	PushNotify,
	PushNight, 

	FrameRate,

	
	FailTutorialCount,
	NameLanguage,

	/// <summary>
	/// Equals the number of keys before it, here 33, because no member sets an explicit value.
	/// </summary>
	SettingType_Max,
}
