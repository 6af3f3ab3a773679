/// <summary>How a packet's body travels: plain, or AES with the key agreed at connect.</summary>
public enum PACKET_ENCRYPT_TYPE : byte
{
	pET_NONE = 0,
	pET_AES = 1,
}
