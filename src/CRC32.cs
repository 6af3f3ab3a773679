/// <summary>
/// CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320) of downloaded bundles, compared with the
/// value in the CDN list.
/// </summary>
public static class CRC32
{
	static uint[] crcTable;

	public static void InitCrcTable()
	{
		if (null != crcTable)
			return;

		crcTable = new uint[256];
		for (uint n = 0; n < 256; ++n)
		{
			uint c = n;
			for (int k = 0; k < 8; ++k)
				c = ((c & 1) != 0) ? (0xEDB88320u ^ (c >> 1)) : (c >> 1);
			crcTable[n] = c;
		}
	}

	public static uint GetCRC(byte[] data, int length)
	{
		InitCrcTable();

		uint crc = 0xFFFFFFFFu;
		for (int i = 0; i < length; ++i)
			crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
		return crc ^ 0xFFFFFFFFu;
	}
}
