/// <summary>
/// Row of PlayerTBL: one player card as designed (names, team, year, kind, positions, hands and
/// base ratings). stats is indexed by PlayerAddStat, positionStats by PlayerPosition, pitchStat
/// by PitchType, baseRecord by PlayerBaseRecord.
/// </summary>
public class PlayerData
{
	public int playerID;
	public int playerNO;
	public int year;
	public int teamID;
	public int teamNO;
	public int kind;
	public int subKind;
	public int monthly;
	public int mainPosition;
	public int batterHand;
	public int pitcherHand;
	public int foreigner;
	public int human;
	public int partsID;
	public int backNO;	// the number on the uniform back (PlayerParts draws it)
	public int reportPitcherID;
	public int statSpecialID;
	public int safeEnchant;
	public bool isGoodCard;
	public bool isSpecialMotion;
	public string name = string.Empty;
	public string fullName = string.Empty;
	public string firstName = string.Empty;
	public string lastName = string.Empty;
	public string playerPhoto = string.Empty;
	public string playerSign = string.Empty;
	public string cheerSong = string.Empty;
	public int[] stats = new int[(int)PlayerAddStat.Max];
	public int[] positionStats = new int[(int)PlayerPosition.Max];
	public PlayerPitchStat[] pitchStat = new PlayerPitchStat[(int)PitchType.Max];
	public int[] baseRecord = new int[(int)PlayerBaseRecord.Max];

	public int teamNo { get { return teamNO; } }
	/// <summary>The names as PlayerSearch keys them: lower case, as its filter lowers what is typed.</summary>
	public string nameData { get { return name.ToLower(); } }
	public string fullNameData { get { return fullName.ToLower(); } }
	public string firstNameData { get { return firstName.ToLower(); } }
	public string lastNameData { get { return lastName.ToLower(); } }

	public bool IsPitcher()
	{
		PlayerPosition pos = (PlayerPosition)mainPosition;
		return pos == PlayerPosition.P || pos == PlayerPosition.SP || pos == PlayerPosition.RP || pos == PlayerPosition.CP;
	}
}
