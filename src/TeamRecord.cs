using System.Collections.Generic;

//선수 타석/투구기록
public class TeamRecord {
	/// <summary>
	/// Initializes a new instance of the <see cref="TeamRecord"/> class.
	/// </summary>
	/// <param name="_uID">유저 고유번호</param>
	/// <param name="_tID">팀 고유번호</param>
	/// <param name="isUser">User인지 구분 (스트릭 생성여부)</param>
	public TeamRecord(int _uID, int _tID, bool isUser = false) {
		userID = _uID;
		teamID = _tID;

		batterRecords = new List<BatterRecord>();
		pitcherRecords = new List<PitcherRecord>();
		// Streak records exist only for a user team; for any other team this list stays null and
		// every streak method below returns early, null or false instead of throwing.
		streakRecords = isUser ? new List<StreakRecord>() : null;
	}
	/// <summary>
	/// 유저 고유번호
	/// </summary>
	/// <value>The user identifier.</value>
	public int				 userID					{ get; private set; }
	/// <summary>
	/// 팀 고유번호
	/// </summary>
	/// <value>The team identifier.</value>
	public int				 teamID					{ get; private set; }
	/// <summary>
	/// 레코드 리스트 참조
	/// </summary>
	/// <value>The batter records.</value>
	public List<BatterRecord>	batterRecords			{ get; private set; }
	/// <summary>
	/// 레코드 리스트 참조
	/// </summary>
	/// <value>The pitcher records.</value>
	public List<PitcherRecord>	pitcherRecords		{ get; private set; }
	/// <summary>
	/// 레코드 리스트 참조
	/// </summary>
	/// <value>The streak records.</value>
	public List<StreakRecord>	streakRecords			{ get; private set; }
	/// <summary>
	/// 기록 리셋
	/// </summary>
	public void Reset() {
		batterRecords.Clear();
		pitcherRecords.Clear();
		if (null != streakRecords) {
			streakRecords.Clear();
		}
	}

	/// <summary>
	/// Inserts the batter record.
	/// </summary>
	/// <param name="record">Record.</param>
	/// <param name="overlapCheck">Overlap check.</param>
	public void InsertBatterRecord(BatterRecord record, bool overlapCheck = true) {
		if (overlapCheck)
		{
			// Removes at most one earlier record with the same ids, so a list that already holds
			// duplicates keeps the older copies.
			RemoveBatterRecord(record.uniqueID, record.playerUID);
		}
		batterRecords.Add(record);
	}
	/// <summary>
	/// Removes the batter record.
	/// </summary>
	/// <param name="_uID">U identifier.</param>
	/// <param name="_pID">P identifier.</param>
	public void RemoveBatterRecord(int _uID, int _pID = 0) {
		BatterRecord result = FindBatterRecord(_uID, _pID);
		if (null != result)
		{
			batterRecords.Remove(result);
		}
	}

	/// <summary>
	/// Finds the batter record.
	/// </summary>
	/// <returns>The batter record.</returns>
	/// <param name="_uID">U identifier.</param>
	/// <param name="_pID">P identifier.</param>
	public BatterRecord FindBatterRecord(int _uID, int _pID = 0) {
		// Zero acts as a wildcard for either id, so both zero would match the first record; that
		// case is refused and returns null instead.
		if (0 == _uID && 0 == _pID)					{ return null; }

		foreach (BatterRecord rec in batterRecords) {
			// A nonzero id must match exactly; a zero id skips its check, so (5, 0) returns the
			// first record with uniqueID 5 whatever its player.
			if (0 != _uID && rec.uniqueID != _uID)	{ continue; }
			if (0 != _pID && rec.playerUID != _pID)	{ continue; }

			return rec;
		}
		return null;
	}
	/// <summary>
	/// Makes the batter record.
	/// </summary>
	/// <returns>The batter record.</returns>
	/// <param name="_uID">U identifier.</param>
	/// <param name="_pID">P identifier.</param>
	/// <param name="_tID">T identifier.</param>
	public BatterRecord	MakeBatterRecord(int _uID, int _pID, int _tID) {
		BatterRecord new_rec = FindBatterRecord(_uID, _pID);
		if (null == new_rec) {
			new_rec = new BatterRecord(_uID, _pID, _tID);
			// The lookup just found nothing, so the insert skips the duplicate check.
			InsertBatterRecord(new_rec, false);
		}
		return new_rec;
	}
	/// <summary>
	/// Adds the batter record.
	/// </summary>
	/// <returns>The batter record.</returns>
	/// <param name="record">Record.</param>
	public BatterRecord AddBatterRecord(BatterRecord record) {
		// Lookup is by uID and subID while insert removal uses uniqueID and playerUID; these pairs
		// are not shown to be the same fields.
		BatterRecord new_rec = FindBatterRecord(record.uID, record.subID);
		if (null == new_rec)
		{
			// The first record stored is a clone, so later Add calls accumulate into the copy and
			// never change the caller's record.
			new_rec = record.Clone();
			InsertBatterRecord(new_rec, false);
		}
		else
		{
			new_rec.Add(record);
		}
		return new_rec;
	}
	/// <summary>
	/// Gathers the batter record.
	/// </summary>
	/// <param name="outRecord">Out record.</param>
	/// <param name="clone">If set to <c>true</c> clone.</param>
	public void GatherBatterRecord(ref List<BatterRecord> outRecord, bool clone = false) {
		foreach (BatterRecord rec in batterRecords) {
			outRecord.Add(clone ? rec.Clone() : rec);
		}
	}
	/// <summary>
	/// Gathers the batter lineup record.
	/// </summary>
	/// <param name="records">Records.</param>
	/// <returns>The batter lineup record.</returns>
	public bool GatherBatterLineupRecord(out List<IRecord> records) {
		// The list is always created, even when empty; the return value says whether it holds
		// anything.
		records = new List<IRecord>(batterRecords.Count);
		foreach (BatterRecord rec in batterRecords) {
			records.Add(rec);
		}
		return (0 < records.Count);
	}
	/// <summary>
	/// Gets the batter record.
	/// </summary>
	/// <returns>The batter record.</returns>
	public BatterRecord	GetTeamBatterRecord() {
		// Player id 0 marks the result as a team total rather than one player's record.
		BatterRecord result = new BatterRecord(userID, 0, teamID);
		foreach (BatterRecord rec in batterRecords) {
			// Sums the first 15 indexed batter fields; a field added past index 14 is left out of
			// the team total.
			for (int i = 0; i < 15; ++i)
				result[i] += rec[i];
		}
		return result;
	}

	/// <summary>
	/// Inserts the pitcher record.
	/// </summary>
	/// <param name="record">Record.</param>
	/// <param name="overlapCheck">Overlap check.</param>
	public void InsertPitcherRecord(PitcherRecord record, bool overlapCheck = true) {
		if (overlapCheck)
		{
			RemovePitcherRecord(record.uniqueID, record.playerUID);
		}
		pitcherRecords.Add(record);
	}
	/// <summary>
	/// Removes the pitcher record.
	/// </summary>
	/// <param name="_uID">U identifier.</param>
	/// <param name="_pID">P identifier.</param>
	public void RemovePitcherRecord(int _uID, int _pID = 0) {
		PitcherRecord result = FindPitcherRecord(_uID, _pID);
		if (null != result) {
			pitcherRecords.Remove(result);
		}
	}
	/// <summary>
	/// Finds the pitcher record.
	/// </summary>
	/// <returns>The pitcher record.</returns>
	/// <param name="_uID">U identifier.</param>
	/// <param name="_pID">P identifier.</param>
	public PitcherRecord FindPitcherRecord(int _uID, int _pID = 0) {
		if (0 == _uID && 0 == _pID)					{ return null; }

		foreach (PitcherRecord rec in pitcherRecords) {
			if (0 != _uID && rec.uniqueID != _uID)	{ continue; }
			if (0 != _pID && rec.playerUID != _pID)	{ continue; }

			return rec;
		}
		return null;
	}
	/// <summary>
	/// Makes the pitcher record.
	/// </summary>
	/// <returns>The pitcher record.</returns>
	/// <param name="_uID">U identifier.</param>
	/// <param name="_pID">P identifier.</param>
	/// <param name="_tID">T identifier.</param>
	public PitcherRecord MakePitcherRecord(int _uID, int _pID, int _tID) {
		PitcherRecord new_rec = FindPitcherRecord(_uID, _pID);
		if (null == new_rec) {
			new_rec = new PitcherRecord(_uID, _pID, _tID);
			InsertPitcherRecord(new_rec, false);
		}
		return new_rec;
	}
	/// <summary>
	/// Adds the pitcher record.
	/// </summary>
	/// <returns>The pitcher record.</returns>
	/// <param name="record">Record.</param>
	public PitcherRecord AddPitcherRecord(PitcherRecord record) {
		PitcherRecord new_rec = FindPitcherRecord(record.uID, record.subID);
		if (null == new_rec) {
			new_rec = record.Clone();
			InsertPitcherRecord(new_rec, false);
		} else {
			new_rec.Add(record);
		}
		return new_rec;
	}
	/// <summary>
	/// Gathers the pitcher record.
	/// </summary>
	/// <param name="outRecord">Out record.</param>
	/// <param name="clone">If set to <c>true</c> clone.</param>
	public void GatherPitcherRecord(ref List<PitcherRecord> outRecord, bool clone = false) {
		foreach (PitcherRecord rec in pitcherRecords) {
			outRecord.Add (clone ? rec.Clone() : rec);
		}
	}
	/// <summary>
	/// Gathers the pitcher lineup record.
	/// </summary>
	/// <param name="records">Records.</param>
	/// <returns>The pitcher lineup record.</returns>
	public bool GatherPitcherLineupRecord(out List<IRecord> records) {
		records = new List<IRecord>(pitcherRecords.Count);
		foreach (PitcherRecord rec in pitcherRecords) {
			records.Add(rec);
		}
		return (0 < records.Count);
	}
	/// <summary>
	/// Gets the pitcher record.
	/// </summary>
	/// <returns>The pitcher record.</returns>
	public PitcherRecord GetTeamPitcherRecord()
	{
		PitcherRecord result = new PitcherRecord(userID, 0, teamID);
		foreach (PitcherRecord rec in pitcherRecords) {
			// Sums the first 18 indexed pitcher fields; fields past index 17 are left out of the
			// team total.
			for (int i = 0; i < 18; ++i)
				result[i] += rec[i];
		}
		return result;
	}
	/// <summary>
	/// Gathers the hold pitcher ids.
	/// </summary>
	/// <returns>The hold pitcher ids.</returns>
	public List<int> GatherHoldPitcherIDs()
	{
		// Lists every pitcher whose hold count is above zero, in record order.
		List<int>	 holdList = new List<int>();
		foreach (PitcherRecord rec in pitcherRecords) {
			if ((0 < rec.GetRecord(PitcherRecord.Type.Hold)))
			{
				holdList.Add(rec.playerUID);
			}
		}
		return holdList;
	}
	/// <summary>
	/// Gathers the hold pitcher ids.
	/// </summary>
	/// <param name="pIDs">P I ds.</param>
	public void GatherHoldPitcherIDs(ref List<int> pIDs)
	{
		// A null list is replaced with a new one; a non-null list is appended to, not cleared.
		if (null == pIDs)
			pIDs = new List<int>();

		foreach (PitcherRecord rec in pitcherRecords) {
			if (0 < rec.GetRecord(PitcherRecord.Type.Hold))
			{
				pIDs.Add(rec.playerUID);
			}
		}
	}

	/// <summary>
	/// Inserts the streak record.
	/// </summary>
	/// <param name="record">Record.</param>
	/// <param name="overlapCheck">Overlap check.</param>
	public void InsertStreakRecord(StreakRecord record, bool overlapCheck = true)
	{
		if (null == streakRecords)
			return;

		if (overlapCheck)
		{
			RemoveStreakRecord(record.uniqueID, record.playerUID);
		}
		streakRecords.Add(record);
	}
	/// <summary>
	/// Removes the streak record.
	/// </summary>
	/// <param name="_uID">U identifier.</param>
	/// <param name="_pID">P identifier.</param>
	public void RemoveStreakRecord(int _uID, int _pID = 0)
	{
		if (null == streakRecords)
			return;

		StreakRecord result = FindStreakRecord(_uID, _pID);
		if (null != result) {
			streakRecords.Remove(result);
		}
	}
	/// <summary>
	/// Finds the streak record.
	/// </summary>
	/// <returns>The streak record.</returns>
	/// <param name="_uID">U identifier.</param>
	/// <param name="_pID">P identifier.</param>
	public StreakRecord FindStreakRecord(int _uID, int _pID = 0)
	{
		if (0 == _uID && 0 == _pID)					{ return null; }
		if (null == streakRecords)					{ return null; }

		foreach (StreakRecord rec in streakRecords) {
			if (0 != _uID && rec.uniqueID != _uID)	{ continue; }
			if (0 != _pID && rec.playerUID != _pID)	{ continue; }

			return rec;
		}
		return null;
	}
	/// <summary>
	/// Makes the streak record.
	/// </summary>
	/// <returns>The streak record.</returns>
	/// <param name="_uID">U identifier.</param>
	/// <param name="_pID">P identifier.</param>
	/// <param name="_tID">T identifier.</param>
	public StreakRecord	MakeStreakRecord(int _uID, int _pID, int _tID)
	{
		if (null == streakRecords)					{ return null; }

		StreakRecord new_rec = FindStreakRecord(_uID, _pID);
		if (null == new_rec) {
			// A new streak record starts with the constructor values 1 and 0.
			new_rec = new StreakRecord(_uID, _pID, _tID, 1, 0);
			InsertStreakRecord(new_rec, false);
		}
		return new_rec;
	}
	/// <summary>
	/// Copies the streak record.
	/// </summary>
	/// <returns>The streak record.</returns>
	/// <param name="record">Record.</param>
	public StreakRecord CopyStreakRecord(StreakRecord record, bool isLastValue = false)
	{
		if (null == streakRecords)					{ return null; }

		StreakRecord new_rec = FindStreakRecord(record.uID, record.subID);
		if (null == new_rec)
		{
			// The isLastValue flag is passed both to Clone when creating and to CopyTo when
			// overwriting, so both paths copy the same way.
			new_rec = record.Clone(isLastValue);
			InsertStreakRecord(new_rec, false);
		}
		else
		{
			// An existing record is overwritten from the source, unlike AddBatterRecord, which
			// accumulates.
			record.CopyTo(new_rec, isLastValue);
		}
		return new_rec;
	}
	/// <summary>
	/// Gathers the streak record.
	/// </summary>
	/// <param name="outRecord">Out record.</param>
	/// <param name="clone">If set to <c>true</c> clone.</param>
	public void GatherStreakRecord(ref List<StreakRecord> outRecord, bool clone = false)
	{
		if (null == streakRecords)					{ return; }

		foreach (StreakRecord rec in streakRecords) {
			outRecord.Add (clone ? rec.Clone(false) : rec);
		}
	}
	/// <summary>
	/// Gathers the streak lineup record.
	/// </summary>
	/// <param name="records">Records.</param>
	/// <returns>The streak lineup record.</returns>
	public bool GatherStreakLineupRecord(out List<IRecord> records)
	{
		if (null == streakRecords)
		{
			// On a non-user team the out list is null, not empty; check the return value before
			// using it.
			records = null;
			return false;
		}

		records = new List<IRecord>(streakRecords.Count);
		foreach (StreakRecord rec in streakRecords) {
			records.Add(rec);
		}
		return (0 < records.Count);
	}
}
/// <summary>
/// 선수 타율/방어율
/// </summary>
public class TeamTotalRecord {

	/// <summary>
	/// Initializes a new instance of the <see cref="TeamTotalRecord"/> class.
	/// </summary>
	/// <param name="_uID">유저 고유번호</param>
	/// <param name="_tID">팀 고유번호</param>
	public TeamTotalRecord(int _uID, int _tID) {
		userID = _uID;
		teamID = _tID;

		// Single running totals, one batter and one pitcher, with player id 0, not per-player
		// lists.
		batterRecords = new BatterRecord(_uID, 0, _tID);
		pitcherRecords = new PitcherRecord(_uID, 0, _tID);
	}

	/// <summary>
	/// 유저 고유번호
	/// </summary>
	/// <value>The user identifier.</value>
	public int				userID				{ get; private set; }
	/// <summary>
	/// 팀 고유번호
	/// </summary>
	/// <value>The team identifier.</value>
	public int				teamID				{ get; private set; }
	/// <summary>
	/// 레코드 리스트 참조
	/// </summary>
	/// <value>The batter records.</value>
	public BatterRecord		batterRecords		{ get; private set; }
	/// <summary>
	/// 레코드 리스트 참조
	/// </summary>
	/// <value>The pitcher records.</value>
	public PitcherRecord	pitcherRecords		{ get; private set; }

	/// <summary>
	/// 기록 리셋
	/// </summary>
	public void Reset() {
		batterRecords.Reset();
		pitcherRecords.Reset();
	}

	/// <summary>
	///  Adds the batter record.
	/// </summary>
	/// <param name="record">Record.</param>
	public void Add(BatterRecord record) {
		batterRecords.Add(record);
	}
	/// <summary>
	/// Adds the pitcher record.
	/// </summary>
	/// <param name="record">Record.</param>
	public void Add(PitcherRecord record) {
		pitcherRecords.Add(record);
	}
	/// <summary>
	/// Add the specified record.
	/// </summary>
	/// <param name="record">Record.</param>
	public void Add(TeamRecord record) {
		// Every player's batter and pitcher record is added into the one team total.
		foreach (BatterRecord rec in record.batterRecords) {
			batterRecords.Add(rec);
		}
		foreach (PitcherRecord rec in record.pitcherRecords) {
			pitcherRecords.Add(rec);
		}
	}
}
public class BestRecord
{
	public byte recType;
	public int record;
	public System.DateTime time;

	public BestRecord(byte type, int rec, double date)
	{
		recType = type;
		record = rec;
		// The date is an OLE Automation value; for example 0.5 is noon on 30 December 1899.
		time = System.DateTime.FromOADate(date);
	}
}

public class SeasonTeamBestRocrd
{
	public Dictionary<int, BestRecord> dicRecords;

	public SeasonTeamBestRocrd()
	{
		dicRecords = new Dictionary<int, BestRecord> ();	
	}

	public int winCount 	{ get { return GetRecord (BestRecordType.Win); } }
	public int loseCount 	{ get { return GetRecord (BestRecordType.Lose); } }
	public int drawCount 	{ get { return GetRecord (BestRecordType.Draw); } }
	public int gameCount 	{ get { return winCount + loseCount + drawCount; } }
	/// <summary>
	/// Counts wins and losses only, leaving draws out.
	/// </summary>
	public int rateCount 	{ get { return winCount+loseCount; } }

	public void Clear()
	{
		if (null != dicRecords)
			dicRecords.Clear ();
	}

	public void Add(BestRecord bestRec)
	{
		if (null != bestRec) {
			// An existing type is replaced, not summed, so Add and Set both keep only the last
			// record per type.
			if (dicRecords.ContainsKey (bestRec.recType)) {
				Set (bestRec);
			} else {
				dicRecords.Add (bestRec.recType, bestRec);
			}
		}
	}

	public void Add(byte index, int value, double date)
	{
		Add ( new BestRecord (index, value, date) );
	}

	public void Set(BestRecord bestRec)
	{
		if (null != bestRec) {
			if (dicRecords.ContainsKey (bestRec.recType)) {
				dicRecords [bestRec.recType] = bestRec;
			} else {
				// Set and Add call each other only on opposite outcomes of ContainsKey, so they
				// cannot recurse endlessly.
				Add (bestRec);
			}
		}
	}

	public void Set(byte index, int value, double date)
	{
		Set ( new BestRecord (index, value, date) );
	}

	public int GetRecord(BestRecordType bestType)
	{
		if (null != dicRecords) {
			BestRecord best = null;
			// The byte recType is stored as an int key, so the enum cast here must give the same
			// number.
			if (dicRecords.TryGetValue ((int)bestType, out best)) {
				return best.record;
			}
		}

		return 0;
	}

	public System.DateTime GetDateTime(BestRecordType bestType)
	{
		if (null != dicRecords) {
			BestRecord best = null;
			if (dicRecords.TryGetValue ((int)bestType, out best)) {
				return best.time;
			}
		}
		
		// A missing type gives the current time, so use IsDateTime to tell a stored date from this
		// fallback.
		return System.DateTime.Now;
	}

	public bool IsDateTime(BestRecordType bestType)
	{
		BestRecord best = null;
		return dicRecords.TryGetValue ((int)bestType, out best);
	}
}
/// <summary>
/// 선수 통합 기록 구조체
/// </summary>
public class TotalRecord : IRecord {
	/// <summary>
	/// The reals.
	/// </summary>
	public IRecord reals;
	/// <summary>
	/// The batters.
	/// </summary>
	public RecordSet batters = RecordSet.empty;
	/// <summary>
	/// The pitchers.
	/// </summary>
	public RecordSet pitchers = RecordSet.empty;
	public struct RecordSet
	{
		public IRecord gameRecord;
		public IRecord seasonRecord;
		/// <summary>
		/// A new, unshared default value each time; both records are null.
		/// </summary>
		public static RecordSet empty { get { return new RecordSet(); } }
		public void Set(IRecord _gRecord, IRecord _sRecord)
		{
			gameRecord = _gRecord;
			seasonRecord = _sRecord;
		}
		public void Clear()
		{
			gameRecord = null;
			seasonRecord = null;
		}
	}
	public TotalRecord(int _uID, int _pID, int _tID) {
		uID			= _uID;
		subID		= _pID;
		teamID		= _tID;

		batters.Clear();
		pitchers.Clear();
	}
	/// <summary>
	/// Gets the type of the record.
	/// </summary>
	/// <value>The type of the record.</value>
	public RecordType recordType { get { return RecordType.Total; } }
	/// <summary>
	/// 고유id
	/// </summary>
	/// <value>The u identifier.</value>
	public int	uID				{ get; private set;}
	/// <summary>
	/// 구분id
	/// </summary>
	/// <value>The p identifier.</value>
	public int	subID			{ get; private set;}
	/// <summary>
	/// 팀 고유id
	/// </summary>
	/// <value>The t identifier.</value>
	public int	teamID			{ get; private set;}
	/// <value>The enchant.</value>
	public byte	enchant			{ get; private set;}
	/// <value>The break value.</value>
	public byte	breakValue		{ get; private set;}
	/// <summary>
	/// Reset
	/// </summary>
	public void Reset() {
		batters.Clear();
		pitchers.Clear();
		reals = null;
	}
	/// <summary>
	/// Reocrd
	/// </summary>
	/// <param name="_gRecord">G record.</param>
	/// <param name="_sRecord">S record.</param>
	public void SetReocrd(BatterRecord _gRecord, BatterRecord _sRecord) {
		batters.Set(_gRecord, _sRecord);
	}
	/// <summary>
	/// Record
	/// </summary>
	/// <param name="_gRecord">G record.</param>
	/// <param name="_sRecord">S record.</param>
	public void SetRecord(PitcherRecord _gRecord, PitcherRecord _sRecord) {
		pitchers.Set(_gRecord, _sRecord);
	}
	/// <summary>
	/// Record
	/// </summary>
	/// <param name="_gRecord">G record.</param>
	public void SetRecord(RealRecord _gRecord) {
		// A RealRecord goes in the batter game slot with no season record; the float GetRecord
		// reads it from there.
		batters.Set(_gRecord, null);
	}
	/// <summary>
	/// 타석기록읽기
	/// </summary>
	/// <returns>The record.</returns>
	/// <param name="type">Type.</param>
	public int	GetRecord(BatterRecord.Type type) {
		int result = 0;
		// Game and season values are summed; a slot that is null or holds another record type adds
		// zero.
		if (null != batters.gameRecord && RecordType.Batter == batters.gameRecord.recordType) {
			result += (batters.gameRecord as BatterRecord).GetRecord(type);
		}
		if (null != batters.seasonRecord && RecordType.Batter == batters.seasonRecord.recordType) {
			result += (batters.seasonRecord as BatterRecord).GetRecord(type);
		}
		return result;
	}
	/// <summary>
	/// 투구기록읽기
	/// </summary>
	/// <returns>The record.</returns>
	/// <param name="type">Type.</param>
	public int	GetRecord(PitcherRecord.Type type) {
		int result = 0;
		if (null != pitchers.gameRecord && RecordType.Pitcher == pitchers.gameRecord.recordType) {
			result += (pitchers.gameRecord as PitcherRecord).GetRecord(type);
		}
		if (null != pitchers.seasonRecord && RecordType.Pitcher == pitchers.seasonRecord.recordType) {
			result += (pitchers.seasonRecord as PitcherRecord).GetRecord(type);
		}
		return result;
	}
	/// <summary>
	/// 천연기록읽기
	/// </summary>
	/// <returns>The record.</returns>
	/// <param name="type">Type.</param>
	public float GetRecord(PlayerBaseRecord type) {
		// Only a Real-type record in the batter game slot counts; anything else gives 0.
		if (null != batters.gameRecord && RecordType.Real == batters.gameRecord.recordType) {
			return (batters.gameRecord as RealRecord).GetRecord(type);
		}
		return 0f;
	}
	//   타석기록
	public int		AB	{ get { return RecordCalc.AB(GetRecord(BatterRecord.Type.Bat), GetRecord(BatterRecord.Type.SacrificeHit), GetRecord(BatterRecord.Type.Balls), GetRecord(BatterRecord.Type.BallD)); } }
	public int		HIT	{ get { return RecordCalc.HIT(GetRecord(BatterRecord.Type.Hit1), GetRecord(BatterRecord.Type.Hit2), GetRecord(BatterRecord.Type.Hit3), GetRecord(BatterRecord.Type.Homerun)); } }
	public int		B_BSD	{ get { return RecordCalc.BSD(GetRecord(BatterRecord.Type.Balls), GetRecord(BatterRecord.Type.BallD)); } }
	public float	AVG { get { return RecordCalc.AVG(HIT, AB); } }
	public float	OBP { get { return RecordCalc.OBP(HIT, AB, GetRecord(BatterRecord.Type.Balls), GetRecord(BatterRecord.Type.BallD), GetRecord(BatterRecord.Type.SacrificeHit)); } }
	public float	SLG { get { return RecordCalc.SLG(HIT, AB, GetRecord(BatterRecord.Type.Hit2), GetRecord(BatterRecord.Type.Hit3), GetRecord(BatterRecord.Type.Homerun)); } }
	public float	OPS { get { return RecordCalc.OPS( OBP, SLG); } }

	//   투구기록
	public string	InningString{ get { return RecordCalc.InningString( GetRecord(PitcherRecord.Type.Outs) ); } }
	public float	Inning{ get { return RecordCalc.Inning(GetRecord(PitcherRecord.Type.Outs) ); } }
	public ushort	P_BSD	{ get { return RecordCalc.BSD(GetRecord(PitcherRecord.Type.Balls), GetRecord(PitcherRecord.Type.BallD) ); } }
	public float	ERA	  { get { return RecordCalc.ERA(GetRecord(PitcherRecord.Type.Game), GetRecord(PitcherRecord.Type.PRuns), GetRecord(PitcherRecord.Type.Outs) ); } }
	public float	OBA	  { get { return RecordCalc.OBA(GetRecord(PitcherRecord.Type.PHit), GetRecord(PitcherRecord.Type.OpponentBat)); } }
	public float	WHIP	 { get { return RecordCalc.WHIP(GetRecord(PitcherRecord.Type.Game), GetRecord(PitcherRecord.Type.Balls), GetRecord(PitcherRecord.Type.PHit), Inning); } }
}
