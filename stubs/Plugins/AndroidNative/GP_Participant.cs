// Stands in for the Android native plug-in's real-time room participant: the room-local participant id,
// the player's Google Play id and display name. The stand-in gives a player the participant id "p:" + player id.
public class GP_Participant
{
    public GP_Participant(string playerId, string displayName)
    {
        id = "p:" + playerId;
        this.playerId = playerId;
        DisplayName = displayName;
    }

    public string id { get; private set; }
    public string playerId { get; private set; }
    public string DisplayName { get; private set; }
}
