// Stands in for the Android native plug-in's received real-time message: the sender's participant id and the bytes.
public class GP_RTM_Network_Package
{
    public GP_RTM_Network_Package(string participantId, byte[] buffer)
    {
        this.participantId = participantId;
        this.buffer = buffer;
    }

    public string participantId { get; private set; }
    public byte[] buffer { get; private set; }
}
