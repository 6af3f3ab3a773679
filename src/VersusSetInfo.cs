/*
 * Holds the match settings of one versus mode, starting from defaults in the constructor and
 * changed later through the Set methods or the byte-typed properties, which convert to and from
 * the typed fields. Only the roster choice is persisted: SetPlayRoster saves it through
 * Versus.Utility, and RegLoad reads it back for this mode.
 */
using UnityEngine;

public class VersusSetInfo
{
	public byte IsReady;

	public VersusSetInfo(Versus.eModeType _modeType, Versus.eInningType _innType = Versus.eInningType.Inning4, Match.GameRule _ruleType = Match.GameRule.Normal)
	{
		modeType	= _modeType;
		// The starting play type depends on the mode; after that only btVersusType or SetPlayType
		// (in Friendly mode only) changes it.
		playType	= Versus.Utility.GetDefaultPlayType(_modeType);					// 액션, 시뮬
		inningType	= _innType;														// 이닝
		ruleType	= _ruleType;													// 경기규칙
		playRoster 	= Roster.defRosterNo;											// 로스터 번호
		isRoomLock	= false;														// 방장이 설정한 개인대결 잠김 여부
		stadiumID	= 0;
	}

	public Versus.eModeType		modeType	{get; private set;}
	public Versus.eInningType	inningType	{get; private set;}
	public Match.PlayType		playType	{get; private set;}
	public Match.GameRule		ruleType	{get; private set;}
	public int					playRoster	{get; private set;}
	public bool					isRoomLock	{get; private set;}
	public int					stadiumID	{get; private set;}

	public byte IsOpenMatch
	{
		get {return (false == isRoomLock)? (byte)1 : (byte)0;}
		// IsOpenMatch is the reverse of isRoomLock, so 1 means unlocked; setting any non-zero
		// value unlocks and 0 locks.
		set {isRoomLock = 0 < value? false : true;}
	}

	public byte btVersusType
	{
		get {return Versus.Utility.GetVersusType(playType);}
		set {playType = Versus.Utility.GetPlayType(value);}
	}

	public byte btMatchInning
	{
		get {return (byte)inningType;}
		set {inningType = (Versus.eInningType)value;}
	}

	public byte btActionType
	{
		get {return (byte)ruleType;}
		set {ruleType = (Match.GameRule)value;}
	}

	public byte btRosterNum
	{
		get {return (byte)playRoster;}
		// The getter cuts playRoster down to a byte, so values above 255 wrap; unlike
		// SetPlayRoster, the setter does not save the roster.
		set {playRoster = value;}
	}

	public int nStadiumID
	{
		set {stadiumID = value;}
	}

	public void RegLoad()
	{
		playRoster = Versus.Utility.LoadPlayRoster(modeType);
	}

	public void SetPlayType(Match.PlayType type)
	{
		// Only Friendly mode may change its play type here; any other mode logs an error, pauses
		// the editor and keeps its current play type.
		if(modeType != Versus.eModeType.Friendly)
		{
			Debug.LogError("!!!--ERROR--!!!");
			Debug.Break();
			return;
		}
		playType = type;
	}

	public void SetPlayInning(Versus.eInningType type)
	{
		inningType = type;
	}

	public void SetGameRule(Match.GameRule type)
	{
		ruleType = type;
	}

	public void SetPlayRoster(int roster)
	{
		playRoster = roster;
		Versus.Utility.SavePlayRoster(modeType, playRoster);
	}

	public void SetRoomLock(bool isLock)
	{
		isRoomLock = isLock;
	}

	public void SetStadiumID(int sID)
	{
		stadiumID = sID;
	}
}
