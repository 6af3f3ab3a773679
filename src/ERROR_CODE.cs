/// <summary>Result byte of the mission and step mission answers.</summary>
public enum ERROR_CODE : byte
{
	C_SUCCEED = 0,
}
