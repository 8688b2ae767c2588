/// <summary>
/// A player of an online match as the network service knows them: the service's id, the PlayerID
/// (1 or 2, 0 outside a match), a short user name, the full display name and the match-time flags.
/// Names not given are empty; a remote player's user name arrives later in a UserName packet, and
/// GamePlayer falls back to the warlord's name while it is empty.
/// </summary>
public class GameNetworkPlayer {
	/// <summary>
	/// An anonymous player (nobody signed in).
	/// </summary>
	public GameNetworkPlayer() : this(string.Empty, 0, string.Empty, string.Empty) { }

	public GameNetworkPlayer(string id) : this(id, 0, string.Empty, string.Empty) { }

	public GameNetworkPlayer(string id, int playerId) : this(id, playerId, string.Empty, string.Empty) { }

	/// <summary>
	/// The signed-in local player, before any match gives it a PlayerID.
	/// </summary>
	public GameNetworkPlayer(string id, string userName, string displayName) : this(id, 0, userName, displayName) { }

	/// <summary>
	/// A remote participant of a match.
	/// </summary>
	public GameNetworkPlayer(string id, int playerId, string displayName) : this(id, playerId, string.Empty, displayName) { }

	private GameNetworkPlayer(string id, int playerId, string userName, string displayName) {
		ID = id;
		PlayerID = playerId;
		UserName = userName;
		DisplayName = displayName;
	}

	#region Properties

	public string ID { get; private set; }
	public int PlayerID { get; set; }
	public string UserName { get; set; }
	public string DisplayName { get; private set; }
	public bool IsReady { get; set; }
	/// <summary>
	/// Nothing in the game reports a finished load, so this stays false.
	/// </summary>
	public bool IsFinishedLoading { get; private set; }

	#endregion
}
