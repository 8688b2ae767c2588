/// <summary>
/// Kinds of game messages. Sent as the first byte of a message, so the values must fit in a byte.
/// </summary>
public enum PacketType : byte {
	/// <summary>Payload: the sender's user name, UTF-8.</summary>
	UserName,
	/// <summary>Payload: the sender's major and minor version, two ints.</summary>
	GameVersion,
	/// <summary>Payload: whether the sender is ready, one bool.</summary>
	PlayerReady
}
