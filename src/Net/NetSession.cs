using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace Net
{
	/// <summary>
	/// One TCP connection of the game protocol, used by the client's NetworkManager and by the server.
	/// A frame is: Int32 length of what follows, UInt16 packet id (the protocol value), a byte of
	/// PACKET_ENCRYPT_TYPE, then the body. An AES body is a 16-byte IV and the AES-CBC cipher text.
	/// At connect both sides exchange ECDH P-256 public keys in a frame of id 0 (the client's also
	/// carries its Int32 ticket); the SHA-256 of the agreed secret is the AES-256 key.
	/// </summary>
	public class NetSession : IDisposable
	{
		public const ushort HANDSHAKE_ID = 0;
		const int MAX_FRAME = 16 * 1024 * 1024;

		readonly TcpClient client;
		readonly NetworkStream stream;
		readonly object sendLock = new object();
		byte[] key;

		/// <summary>The ticket the client presented at connect (server side).</summary>
		public int ticket { get; private set; }
		public bool connected { get; private set; }

		NetSession(TcpClient client)
		{
			this.client = client;
			client.NoDelay = true;
			stream = client.GetStream();
			connected = true;
		}

		/// <summary>Connects and runs the client half of the key exchange. Blocks; throws on failure.</summary>
		public static NetSession Connect(string host, int port, int ticket, int timeoutMs)
		{
			TcpClient tcp = new TcpClient();
			try
			{
				if (!tcp.ConnectAsync(host, port).Wait(timeoutMs))
				{
					throw new TimeoutException(string.Format("connect {0}:{1} timed out", host, port));
				}
				NetSession session = new NetSession(tcp);
				using (ECDiffieHellman ecdh = ECDiffieHellman.Create(ECCurve.NamedCurves.nistP256))
				{
					byte[] pub = ecdh.ExportSubjectPublicKeyInfo();
					byte[] hello = new byte[4 + pub.Length];
					BinaryPrimitives.WriteInt32LittleEndian(hello, ticket);
					Buffer.BlockCopy(pub, 0, hello, 4, pub.Length);
					session.WriteFrame(HANDSHAKE_ID, PACKET_ENCRYPT_TYPE.pET_NONE, hello);

					byte[] reply = session.ReadFrame(out ushort id, out PACKET_ENCRYPT_TYPE enc);
					if (reply == null || id != HANDSHAKE_ID)
					{
						throw new IOException("key exchange failed");
					}
					session.key = Agree(ecdh, reply);
				}
				return session;
			}
			catch
			{
				tcp.Dispose();
				throw;
			}
		}

		/// <summary>Runs the server half of the key exchange on an accepted connection.</summary>
		public static NetSession Accept(TcpClient tcp)
		{
			NetSession session = new NetSession(tcp);
			byte[] hello = session.ReadFrame(out ushort id, out PACKET_ENCRYPT_TYPE enc);
			if (hello == null || id != HANDSHAKE_ID || hello.Length < 5)
			{
				session.Close();
				throw new IOException("key exchange failed");
			}
			session.ticket = BinaryPrimitives.ReadInt32LittleEndian(hello);
			using (ECDiffieHellman ecdh = ECDiffieHellman.Create(ECCurve.NamedCurves.nistP256))
			{
				session.WriteFrame(HANDSHAKE_ID, PACKET_ENCRYPT_TYPE.pET_NONE, ecdh.ExportSubjectPublicKeyInfo());
				session.key = Agree(ecdh, hello.AsSpan(4).ToArray());
			}
			return session;
		}

		static byte[] Agree(ECDiffieHellman ecdh, byte[] peerPublic)
		{
			using (ECDiffieHellman peer = ECDiffieHellman.Create())
			{
				peer.ImportSubjectPublicKeyInfo(peerPublic, out int read);
				return ecdh.DeriveKeyFromHash(peer.PublicKey, HashAlgorithmName.SHA256);
			}
		}

		public void Send(PacketWriter packet)
		{
			Send(packet.id, packet.encrypt, packet.ToArray());
		}

		public void Send(ushort id, PACKET_ENCRYPT_TYPE enc, byte[] body)
		{
			if (enc == PACKET_ENCRYPT_TYPE.pET_AES)
			{
				using (Aes aes = Aes.Create())
				{
					aes.Key = key;
					byte[] iv = RandomNumberGenerator.GetBytes(16);
					byte[] cipher = aes.EncryptCbc(body, iv);
					body = new byte[16 + cipher.Length];
					Buffer.BlockCopy(iv, 0, body, 0, 16);
					Buffer.BlockCopy(cipher, 0, body, 16, cipher.Length);
				}
			}
			WriteFrame(id, enc, body);
		}

		/// <summary>Blocks for the next packet; null once the connection is closed.</summary>
		public PacketRead Receive()
		{
			byte[] body = ReadFrame(out ushort id, out PACKET_ENCRYPT_TYPE enc);
			if (body == null)
			{
				return null;
			}
			if (enc == PACKET_ENCRYPT_TYPE.pET_AES)
			{
				if (body.Length < 32)
				{
					throw new InvalidDataException(string.Format("packet {0}: AES body too short", id));
				}
				using (Aes aes = Aes.Create())
				{
					aes.Key = key;
					body = aes.DecryptCbc(body.AsSpan(16), body.AsSpan(0, 16));
				}
			}
			return new PacketRead(id, body);
		}

		void WriteFrame(ushort id, PACKET_ENCRYPT_TYPE enc, byte[] body)
		{
			byte[] frame = new byte[7 + body.Length];
			BinaryPrimitives.WriteInt32LittleEndian(frame, 3 + body.Length);
			BinaryPrimitives.WriteUInt16LittleEndian(frame.AsSpan(4), id);
			frame[6] = (byte)enc;
			Buffer.BlockCopy(body, 0, frame, 7, body.Length);
			lock (sendLock)
			{
				stream.Write(frame, 0, frame.Length);
			}
		}

		byte[] ReadFrame(out ushort id, out PACKET_ENCRYPT_TYPE enc)
		{
			id = 0;
			enc = PACKET_ENCRYPT_TYPE.pET_NONE;
			byte[] head = new byte[4];
			if (!ReadAll(head, 4))
			{
				return null;
			}
			int length = BinaryPrimitives.ReadInt32LittleEndian(head);
			if (length < 3 || length > MAX_FRAME)
			{
				throw new InvalidDataException("bad frame length " + length);
			}
			byte[] rest = new byte[length];
			if (!ReadAll(rest, length))
			{
				return null;
			}
			id = BinaryPrimitives.ReadUInt16LittleEndian(rest);
			enc = (PACKET_ENCRYPT_TYPE)rest[2];
			return rest.AsSpan(3).ToArray();
		}

		bool ReadAll(byte[] buffer, int count)
		{
			int done = 0;
			try
			{
				while (done < count)
				{
					int n = stream.Read(buffer, done, count - done);
					if (n <= 0)
					{
						connected = false;
						return false;
					}
					done += n;
				}
			}
			catch (IOException)
			{
				connected = false;
				return false;
			}
			catch (ObjectDisposedException)
			{
				connected = false;
				return false;
			}
			return true;
		}

		public void Close()
		{
			connected = false;
			try { client.Client.Shutdown(SocketShutdown.Both); } catch (Exception) { }
			client.Dispose();
		}

		public void Dispose()
		{
			Close();
		}
	}
}
