// Stands in for the Android native plug-in's Google Play player: the player's id and display name.
public class GooglePlayerTemplate
{
    public GooglePlayerTemplate(string playerId, string name)
    {
        this.playerId = playerId;
        this.name = name;
    }

    public string playerId { get; private set; }
    public string name { get; private set; }
}
