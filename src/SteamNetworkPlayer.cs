/*
 * Extends GameNetworkPlayer with a Steam ID, passing its string form to the base as the player ID
 * and keeping the CSteamID itself in SteamID.
 */
using Steamworks;

public class SteamNetworkPlayer : GameNetworkPlayer {

	/// <summary>
	/// Leaves SteamID at its default value.
	/// </summary>
	public SteamNetworkPlayer() { }

	public SteamNetworkPlayer(CSteamID id) : base(id.ToString()) {
		this.SteamID = id;
	}

	public SteamNetworkPlayer(CSteamID id, int playerId) : base(id.ToString(), playerId) {
        this.SteamID = id;
    }

	public SteamNetworkPlayer(CSteamID id, string userName, string displayName) : base(id.ToString(), userName, displayName) {
        this.SteamID = id;
    }

	public SteamNetworkPlayer(CSteamID id, int playerId, string displayName) : base(id.ToString(), playerId, displayName) {
        this.SteamID = id;
    }

    #region Properties

	public CSteamID SteamID { get; private set; }

    #endregion
}
