//==============================================
// 게임 내부의 재화 정보
//==============================================
public class GameMoney
{
	/// <summary>
	/// One currency's balance plus a snapshot of it, so the change since the snapshot can be read
	/// later.
	/// </summary>
	public class Point
	{
		/// <summary>
		/// The value is held in a LanteNoLong rather than a plain field; previous is a plain long.
		/// </summary>
		LANTENO.LanteNoLong _Point = new LANTENO.LanteNoLong(true);

		/// <summary>
		/// Snapshot of current. Only Reset and SetPreviousValue change it; SetValue and AddValue
		/// leave it alone.
		/// </summary>
		public long previous { get; private set; }
		public long current { get { return _Point.get(); } private set { _Point.set(value); } }

		public Point() { }

		public void Reset()
		{
			previous = 0;
			current = 0;
		}

		public void SetValue(long value)
		{
			current = value;
        }

		public void AddValue(long value)
		{
			current += value;
        }

		public void SetPreviousValue()
		{
			previous = current;
        }

		/// <summary>
		/// For example, a snapshot of 100 and a current of 250 give 150. Spending below the
		/// snapshot gives a negative value.
		/// </summary>
		public long GetChangedValue()
		{
			return current - previous;
        }
	}

	GameMoney.Point[] lstMoney;

	public GameMoney()
	{
		// Holds one Point for each enum value below eGM_MAX, so an enum value is used directly as
		// its array index.
		lstMoney = new Point[(int)E_GAME_MONEY.eGM_MAX];
		for(int i=0; i< lstMoney.Length; i++)
			lstMoney[i] = new Point();
    }

	/// <summary>
	/// Sets every current to zero but keeps each snapshot, unlike Point.Reset, which clears both.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < lstMoney.Length; i++)
            lstMoney[i].SetValue(0);
    }

	/// <summary>
	/// Accepts types from eGM_POINT up to but not including eGM_MAX. Other types log an error,
	/// pause the editor through Debug.Break and return null. The wrappers below turn that null into
	/// 0 or into doing nothing.
	/// </summary>
	public Point GetMoney(E_GAME_MONEY type)
	{
		if((int)E_GAME_MONEY.eGM_POINT <= (int)type
			&& (int)type < (int)E_GAME_MONEY.eGM_MAX)
		{
			return lstMoney[(int)type];
		}

		UnityEngine.Debug.LogErrorFormat(" >> Money Type erorr : {0}", type.ToString());
		UnityEngine.Debug.Break();
        return null;
	}

	public long GetValue(E_GAME_MONEY type)
	{
		Point money = GetMoney(type);
		if (money == null) return 0;
		return money.current;
	}
	public void SetValue(E_GAME_MONEY type, long value)
	{
		Point money = GetMoney(type);
		if (money == null) return;
		money.SetValue(value);
	}
	public void AddValue(E_GAME_MONEY type, long value)
	{
		Point money = GetMoney(type);
		if (money == null) return;
		money.AddValue(value);
    }

	/// <summary>
	/// Snapshots every currency at once. This opens the window that GetChangedValue and
	/// GetPreviousValue measure against.
	/// </summary>
	public void InitPrevExchange()
	{
		for(int i = 0; i < lstMoney.Length; i++)
			lstMoney[i].SetPreviousValue();
    }

	public long GetPreviousValue(E_GAME_MONEY type)
	{
		Point money = GetMoney(type);
		if (money == null) return 0;
		return money.previous;
	}

	public long GetChangedValue(E_GAME_MONEY type)
	{
		Point money = GetMoney(type);
		if (money == null) return 0;

		return money.GetChangedValue();
    }
}
