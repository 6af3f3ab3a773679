/// <summary>
/// Holds one training slot: an optional staff card, its StaffProtectData and an ExpireTimer. Apply
/// by uniqueID looks the card up through StaffManager.Inst.FindCard and leaves the slot unchanged
/// when no card is found. OnStart sets the started flag only when a card is present, but it always
/// passes remainTime to the timer's Active; SetTimer does the same without touching the flag. A
/// slot is in progress while it has a card and the timer has not expired, and it is complete once
/// the timer has expired after a start. Reset clears the card, the flag, the protected data and the
/// timer.
/// </summary>
public class StaffTrainingSlot
{
	#region member variable
	private ExpireTimer _timer;
	#endregion // member variable

	#region constructor/destructor/reset/initialize/finalize
	public StaffTrainingSlot( byte slotIndex )
	{
		this.slotIndex = slotIndex;
		this.protectData = new StaffProtectData();
		_timer = new ExpireTimer();
		this.Reset();
	}
	#endregion // constructor/destructor/reset/initialize/finalize


	#region property
	public byte slotIndex { get; private set; }
	public StaffBase staffBase { get; private set; }
	public StaffProtectData protectData { get; private set; }
	public ExpireTimer expireTimer { get { return _timer; } }
	public int uniqueID { get { return (null != staffBase) ? staffBase.uniqueID : 0; } }
	public int staffID { get { return (null != staffBase) ? staffBase.staffID : 0; } }
	public bool isStart { get; private set;	}
	public bool isEmpty { get { return (null == staffBase) ? true : false; } }
	public bool isIng { get { return ((false == isEmpty) && (false == _timer.isExpire)) ? true : false; } }
	public bool isComplete { get { return ((false == isEmpty) && _timer.isExpire && (true == isStart)) ? true : false; } }
	#endregion // property


	#region mothod
	public void Reset()
	{
		staffBase = null;
		isStart = false;
		_timer.Active(0);
		this.protectData.Reset();
	}

	public void Apply(int uniqueID)
	{
		StaffBase staffBase = StaffManager.Inst.FindCard(uniqueID);
		if (null != staffBase)
		{
			this.Apply(staffBase);
		}
	}

	public void Apply(StaffBase staffBase)
	{
		this.staffBase = staffBase;
	}

	public void OnStart(int remainTime)
	{
		if (null != staffBase)
		{
			isStart = true;
		}
		_timer.Active(remainTime);
	}

	public void SetTimer(int remainTime)
	{
		_timer.Active(remainTime);
	}
	#endregion // mothod
}
