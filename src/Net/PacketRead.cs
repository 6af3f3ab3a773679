/*
 * Reads a packet body one field after another from a slice of a byte array, with a cursor that
 * moves forward on each read. Each typed read goes through Take, which checks the bounds and
 * returns the offset where the value starts.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace Net
{
	/// <summary>
	/// Reads one received packet's body in the order PacketWriter wrote it (little-endian).
	/// ReadString reads wide text (UTF-16), ReadStringA narrow text (UTF-8). Reading past the end
	/// throws EndOfStreamException.
	/// </summary>
	public class PacketRead
	{
		/// <summary>
		/// The protocol id: Dispatch uses it to choose a handler, and error messages include it.
		/// </summary>
		public ushort id { get; private set; }

		private readonly byte[] data;
		/// <summary>
		/// The exclusive end of the slice: reads stop here even if the array is longer.
		/// </summary>
		private readonly int end;
		private int pos;

		public PacketRead(ushort id, byte[] data) : this(id, data, 0, data.Length)
		{
		}

		/// <summary>
		/// For example, offset 4 and count 10 allow bytes 4 to 13, and remain starts at 10.
		/// </summary>
		public PacketRead(ushort id, byte[] data, int offset, int count)
		{
			this.id = id;
			this.data = data;
			this.pos = offset;
			this.end = offset + count;
		}

		/// <summary>Bytes not read yet.</summary>
		public int remain { get { return end - pos; } }

		/// <summary>
		/// With pos 8, end 10 and size 4, it throws and reports 2 bytes past the end. pos is left
		/// unchanged when it throws.
		/// </summary>
		private int Take(int size)
		{
			if (pos + size > end)
			{
				throw new EndOfStreamException(string.Format("packet {0}: read {1} bytes past the end", id, pos + size - end));
			}
			int at = pos;
			pos += size;
			return at;
		}

		public byte ReadByte() { return data[Take(1)]; }
		/// <summary>
		/// Any nonzero byte reads as true.
		/// </summary>
		public bool ReadBoolean() { return data[Take(1)] != 0; }
		public short ReadInt16() { return BinaryPrimitives.ReadInt16LittleEndian(data.AsSpan(Take(2))); }
		public ushort ReadUInt16() { return BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(Take(2))); }
		public int ReadInt32() { return BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(Take(4))); }
		public uint ReadUInt32() { return BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(Take(4))); }
		public long ReadInt64() { return BinaryPrimitives.ReadInt64LittleEndian(data.AsSpan(Take(8))); }
		public float ReadFloat() { return BinaryPrimitives.ReadSingleLittleEndian(data.AsSpan(Take(4))); }
		public double ReadDouble() { return BinaryPrimitives.ReadDoubleLittleEndian(data.AsSpan(Take(8))); }

		/// <summary>
		/// A count of 0 returns an empty array.
		/// </summary>
		public byte[] ReadBytes(int count)
		{
			byte[] bytes = new byte[count];
			Buffer.BlockCopy(data, Take(count), bytes, 0, count);
			return bytes;
		}

		public string ReadString()
		{
			// The length prefix counts UTF-16 code units, so a prefix of 3 takes 6 bytes.
			int count = ReadUInt16();
			return Encoding.Unicode.GetString(data, Take(count * 2), count * 2);
		}

		public string ReadStringA()
		{
			// Here the prefix is a byte count, not a character count.
			int count = ReadUInt16();
			return Encoding.UTF8.GetString(data, Take(count), count);
		}
	}
}
