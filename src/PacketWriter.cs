using System;
using System.IO;
using System.Text;

/// <summary>
/// Builds one packet: the protocol id, how its body travels, and the body written little-endian.
/// A string goes as a UInt16 length and its text: Serialize writes wide text (UTF-16, length in
/// characters), SerializeA narrow text (UTF-8, length in bytes). PacketRead reads them back in the
/// same order.
/// </summary>
public class PacketWriter
{
	public ushort id { get; private set; }
	public PACKET_ENCRYPT_TYPE encrypt { get; private set; }

	private readonly MemoryStream stream = new MemoryStream();
	private readonly BinaryWriter writer;

	public PacketWriter(ushort id, PACKET_ENCRYPT_TYPE encrypt = PACKET_ENCRYPT_TYPE.pET_NONE)
	{
		this.id = id;
		this.encrypt = encrypt;
		writer = new BinaryWriter(stream, Encoding.UTF8);
	}

	public int length { get { return (int)stream.Length; } }

	public void Serialize(byte value) { writer.Write(value); }
	public void Serialize(sbyte value) { writer.Write(value); }
	public void Serialize(bool value) { writer.Write((byte)(value ? 1 : 0)); }
	public void Serialize(short value) { writer.Write(value); }
	public void Serialize(ushort value) { writer.Write(value); }
	public void Serialize(int value) { writer.Write(value); }
	public void Serialize(uint value) { writer.Write(value); }
	public void Serialize(long value) { writer.Write(value); }
	public void Serialize(ulong value) { writer.Write(value); }
	public void Serialize(float value) { writer.Write(value); }
	public void Serialize(double value) { writer.Write(value); }

	public void Serialize(string value)
	{
		WriteText(Encoding.Unicode.GetBytes(value ?? string.Empty), (value ?? string.Empty).Length);
	}

	public void SerializeA(string value)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
		WriteText(bytes, bytes.Length);
	}

	public void Serialize(byte[] value)
	{
		writer.Write(value);
	}

	private void WriteText(byte[] bytes, int count)
	{
		if (count > ushort.MaxValue)
		{
			throw new ArgumentException("string too long for a packet");
		}
		writer.Write((ushort)count);
		writer.Write(bytes);
	}

	/// <summary>The body written so far.</summary>
	public byte[] ToArray()
	{
		writer.Flush();
		return stream.ToArray();
	}

	/// <summary>Sends to the game server. When not connected, queue keeps the packet for the next
	/// connect (true) or drops it and returns false.</summary>
	public bool SendPacketEx(bool queue = true)
	{
		return NetworkManager.Inst.Send(SERVER_TYPE.GSERVER, this, queue);
	}

	/// <summary>Sends to the match (versus) server.</summary>
	public bool SendPacketAx(bool queue = true)
	{
		return NetworkManager.Inst.Send(SERVER_TYPE.ASERVER, this, queue);
	}

	/// <summary>Sends to the club server.</summary>
	public bool SendPacketCx(bool queue = true)
	{
		return NetworkManager.Inst.Send(SERVER_TYPE.CSERVER, this, queue);
	}
}
