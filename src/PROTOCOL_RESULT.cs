/// <summary>Result byte of the club occupy war answers.</summary>
public enum PROTOCOL_RESULT : byte
{
	RESULT_OK = 0,
}
