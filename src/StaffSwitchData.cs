/// <summary>Row of StaffSwitchTBL: switching a staff card of a position and kind into another kind, and its cost.</summary>
public class StaffSwitchData
{
	public int position;
	public int kind;
	public int changeKind;
	public int activeButton;
	public int stringNum;
	public E_GAME_MONEY costType;
	public long cost;

	/// <summary>Puts the cost into the amount of its currency; the others stay as they are.</summary>
	public void UseCost(ref long money, ref long cash, ref long mileage)
	{
		switch (costType)
		{
			case E_GAME_MONEY.eGM_POINT: money = cost; break;
			case E_GAME_MONEY.eGM_CASH: cash = cost; break;
			case E_GAME_MONEY.eGM_MILEAGE: mileage = cost; break;
		}
	}
}
