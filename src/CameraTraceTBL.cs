/// <summary>
/// How the match camera follows a hit ball and waits (카메라 추적).
/// </summary>
public class CameraTraceData
{
	/// <summary>
	/// Only the speed, add-speed, trace Y and both wait speeds start at 1.0; the remaining fields
	/// start at 0. These values stay in use when the table has no row.
	/// </summary>
	public float traceSpeed = 1.0f;
	public float traceAddSpeed = 1.0f;
	public float traceY = 1.0f;
	public float slowDistance;
	public float ballCameraGapPosZ;
	public float targetCameraGapPosZ;
	public float waitSpeed = 1.0f;
	public float waitFovSpeed = 1.0f;
	public float waitMoveX;
	public float waitMoveY;
	public float waitMoveZ;
}

/// <summary>
/// One settings row; an empty file keeps the defaults above.
/// </summary>
public class CameraTraceTBL : Singleton<CameraTraceTBL>, ITable
{
	/// <summary>
	/// One shared settings object; LoadData writes into it in place and Destroy swaps in a fresh
	/// one.
	/// </summary>
	private CameraTraceData data = new CameraTraceData();

	public override string ToString()
	{
		return "CameraTraceTBL(1)";
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CameraTraceTBL");
	}

	public void Destroy()
	{
		// A new object with the defaults, so a reference taken earlier from GetData keeps the old
		// values.
		data = new CameraTraceData();
	}

	/// <summary>
	/// Columns in the order of CameraTraceData's fields.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		// Only the first row is read and any later rows are ignored. A file that fails to open
		// returns false; a file with no row returns true with the defaults.
		if (reader.ReadLine(out cells))
		{
			int i = 0;
			// The invariant culture makes "1.5" parse the same on every device locale. A row with
			// fewer than 11 cells throws here.
			data.traceSpeed = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.traceAddSpeed = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.traceY = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.slowDistance = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.ballCameraGapPosZ = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.targetCameraGapPosZ = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.waitSpeed = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.waitFovSpeed = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.waitMoveX = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.waitMoveY = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
			data.waitMoveZ = float.Parse(cells[i++], System.Globalization.CultureInfo.InvariantCulture);
		}
		reader.Close();
		return true;
	}

	public static CameraTraceData GetData()
	{
		// The same shared object each time, so a caller that changes it changes it for every other
		// caller.
		return Inst.data;
	}
}
