using System.Collections.Generic;
using System.IO;

/// <summary>
/// A game message for the network service: a type and a payload of values read back in the order
/// they were written. A bool takes one byte (1 or 0), an int four bytes, least significant first, so
/// both devices agree whatever their own byte order. The type is not in the payload: the service puts
/// it in front when sending and takes it off when receiving. Reading past the end of the payload throws
/// an EndOfStreamException.
/// </summary>
public class GameNetworkPacket {
	private readonly List<byte> _buffer;
	private int _readPosition;

	/// <summary>
	/// A packet to send, with an empty payload.
	/// </summary>
	public GameNetworkPacket(PacketType type) : this(type, null, null) { }

	/// <summary>
	/// A received packet; the sender is null when it is not a known player (yet).
	/// </summary>
	public GameNetworkPacket(PacketType type, byte[] buffer, GameNetworkPlayer sender) {
		Type = type;
		Sender = sender;
		_buffer = buffer != null ? new List<byte>(buffer) : new List<byte>();
	}

	#region Properties

	public PacketType Type { get; private set; }
	public GameNetworkPlayer Sender { get; private set; }

	#endregion

	public void Write(bool value) {
		_buffer.Add(value ? (byte)1 : (byte)0);
	}

	public void Write(int value) {
		for (int i = 0; i < 4; ++i)
			_buffer.Add((byte)(value >> (8 * i)));
	}

	/// <summary>
	/// Any byte but zero reads as true.
	/// </summary>
	public bool ReadBool() {
		return _buffer[Skip(1)] != 0;
	}

	public int ReadInt() {
		int start = Skip(4);
		int value = 0;
		for (int i = 0; i < 4; ++i)
			value |= _buffer[start + i] << (8 * i);
		return value;
	}

	/// <summary>
	/// The whole payload, whatever has been read.
	/// </summary>
	public byte[] GetBytes() {
		return _buffer.ToArray();
	}

	/// <summary>
	/// Moves past the next count bytes and gives the index of the first of them.
	/// </summary>
	private int Skip(int count) {
		if (_readPosition + count > _buffer.Count)
			throw new EndOfStreamException("GameNetworkPacket: no " + count + " more bytes in the " + Type + " payload");
		_readPosition += count;
		return _readPosition - count;
	}
}
